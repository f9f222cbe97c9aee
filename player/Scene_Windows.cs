/*
 * Builds the title scene's windows under the Canvas, plus a root FX_Camera outside it. Names match
 * the lookups in the scripts; for example, TBusy_Window finds "Busy_Window" as a Canvas child. It
 * runs before Build_Levels and Build_Results, which add children to Levels_Window and
 * Play_Sushi_Window made here. Windows are shown by moving themselves to the last sibling, so
 * creation order does not decide what draws on top once they open.
 */
using UnityEngine;
using UnityEngine.UI;

// The title scene's windows (issue 4): the levels window's own children, the memo window, the
// fader, the busy, message, toast, save, play, pause and info windows, and the root FX_Camera.
public static partial class Title_Scene
{
	static partial void Build_Windows(GameObject _canvas)
	{
		// Levels_Window; its "Levels_Page" child comes from Build_Levels.
		GameObject _levels = Make(_canvas, "Levels_Window", typeof(TLevels_Window));
		// Each button also gets a "<name>_Text" child from Make_Button.
		Make_Button(_levels, "Exit_Button");
		Make_Button(_levels, "Hints_Button");
		Make_Button(_levels, "Mivotec_Button");
		// Rank_Image_Text is nested under Rank_Button, next to the button's own text.
		Make(Make_Button(_levels, "Rank_Button").gameObject, "Rank_Image_Text", typeof(Text));
		Make_Button(_levels, "Rate_Button");
		Make_Button(_levels, "Options_Button");
		Make(_levels, "Free_Hits_Image", typeof(Image), typeof(TFlash_Image));
		Make_Button(_levels, "ExcageAccount_Button");

		// Unlike the other windows, the memo window carries an Image on itself.
		GameObject _memo = Make(_canvas, "Memo_Window", typeof(Image), typeof(TMemo_Window));
		// Message_Text sits one level down, under Content.
		Make(Make(_memo, "Content"), "Message_Text", typeof(Text));
		Make_Button(_memo, "OK_Button");
		Make_Button(_memo, "Cancel_Button");
		_memo.GetComponent<TMemo_Window>().Show_AudioClip = Clip("Memo_Show");

		// Busy_Window has no children; it is only a cover.
		Make(_canvas, "Busy_Window", typeof(TBusy_Window));

		GameObject _message = Make(_canvas, "Message_Window", typeof(TMessage_Window));
		Make(_message, "Title_Text", typeof(Text));
		Make(_message, "Message_Text", typeof(Text));
		Make_Button(_message, "OK_Button");
		Make_Button(_message, "Cancel_Button");
		_message.GetComponent<TMessage_Window>().Show_AudioClip = Clip("Message_Show");

		// The toast is a single object with one text child.
		Make(Make(_canvas, "Message_Toast", typeof(TMessage_Toast)), "Message_Text", typeof(Text));

		GameObject _save = Make(_canvas, "Play_Save_Window", typeof(TPlay_Save_Window));
		Make_Button(_save, "Close_Button");
		Make_Button(_save, "Continue_Button");
		Make_Button(_save, "New_Button");

		GameObject _play = Make(_canvas, "Play_Sushi_Window", typeof(TPlay_Sushi_Window));
		Make(_play, "Level_Text", typeof(Text));
		Make_Button(_play, "Hints_Button");
		// The slice prefab is built once and its component is passed to the plane.
		Make(_play, "Sushi_Slice_Plane", typeof(TSushi_Slice_Plane)).GetComponent<TSushi_Slice_Plane>().Sushi_Slice_Image_prefab = Sushi_Slice_Image_Prefab();
		TPlay_Sushi_Window _play_window = _play.GetComponent<TPlay_Sushi_Window>();
		_play_window.GameOver_AudioClip = Clip("GameOver");
		_play_window.Put_Sushi_AudioClip = Clip("Put_Sushi");
		_play_window.Swoosh_AudioClip = Clip("Swoosh");
		_play_window.Sushi_Down_AudioClip = Clip("Sushi_Down");
		_play_window.Star_AudioClip = Clip("Star");
		_play_window.Chef_Exultation_1_AudioClip = Clip("Chef_Exultation_1");
		_play_window.Chef_Exultation_3_AudioClip = Clip("Chef_Exultation_3");
		_play_window.FaderIn_AudioClip = Clip("FaderIn");

		Make(_canvas, "Pause_Game_Window", typeof(TPause_Game_Window));
		Make(_canvas, "Info_Window", typeof(TInfo_Window));
		Make(_canvas, "Fader_Image", typeof(Image), typeof(TFader_Image));

		// FX_Camera is a root (null parent); TFX_Camera finds it by name, and its Awake looks up
		// the three effect children by name.
		GameObject _fx = Make(null, "FX_Camera", typeof(TFX_Camera));
		Make(_fx, "Confetti_FX");
		Make(_fx, "Fire_Work_FX");
		Make(_fx, "PickItem_FX");
	}

	// The slice that TSushi_Slice_Plane instantiates: two frame images and an animation.
	static TSushi_Slice_Image Sushi_Slice_Image_Prefab()
	{
		// Two frame images and an Animation are added, then the component that gets one sprite per
		// frame.
		GameObject _prefab = Host.New_Prefab("Window/Sushi_Slice_Image", "Sushi_Slice_Image");
		Make(_prefab, "Sushi_Slice_Image0", typeof(Image));
		Make(_prefab, "Sushi_Slice_Image1", typeof(Image));
		_prefab.AddComponent<Animation>();
		TSushi_Slice_Image _slice = _prefab.AddComponent<TSushi_Slice_Image>();
		_slice.Frame0_Sprite_ary = new Sprite[] { Blank_Sprite() };
		_slice.Frame1_Sprite_ary = new Sprite[] { Blank_Sprite() };
		return _slice;
	}
}
