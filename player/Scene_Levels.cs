/*
 * Builds four cell-view prefabs through Host.New_Prefab, then the Levels_Page child, the page
 * window and the unlocked-level window. Levels_Page is placed under the Levels_Window that
 * Build_Windows makes, so Build_Windows has to run first, as Title_Scene.Build orders it. Both the
 * levels page and the page window get a scroller from Make_Scroller.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

// The levels list and the page of levels (issue 5): the cell prefabs, the "Levels_Page" child of
// the levels window, the page-of-levels window and the locked-level window.
public static partial class Title_Scene
{
	static partial void Build_Levels(GameObject _canvas)
	{
		Build_Level_Title_CellView();
		Build_Level_Page_CellView();
		Build_Level_Memo_CellView();
		Build_Level_Datas_CellView();

		// GetChild_GameObject here depends on Levels_Window already existing under the Canvas.
		GameObject _levels_page = Make(THelper.GetChild_GameObject(_canvas, "Levels_Window"), "Levels_Page", typeof(TLevels_Page));
		Make_Scroller(_levels_page);

		GameObject _page_window = Make(_canvas, "Levels_Page_Window", typeof(TLevels_Page_Window));
		Make_Button(_page_window, "Close_Button");
		Make(_page_window, "Busy_Image", typeof(Image), typeof(TBusy_Image));
		Make_Scroller(_page_window);
		_page_window.GetComponent<TLevels_Page_Window>().Show_AudioClip = Clip("Levels_Page_Show");

		GameObject _unlocked = Make(_canvas, "Unlocked_Level_Window", typeof(TUnlocked_Level_Window));
		GameObject _content = Make(_unlocked, "Content_Group");
		Make(_content, "Message_Text", typeof(Text));
		Make_Button(_content, "OK_Button");
		Make_Button(_content, "Cancel_Button");
	}

	// A scroller as tall as five rows of levels (a title and four page rows of the levels list).
	static void Make_Scroller(GameObject _parent)
	{
		// 1200 high over five rows gives 240 per row.
		Make(_parent, "Scroller", typeof(EnhancedScroller)).GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1200);
	}

	static void Build_Level_Title_CellView()
	{
		GameObject _prefab = Host.New_Prefab("Window/Level_Title_CellView", "Level_Title_CellView");
		_prefab.AddComponent<Image>();
		_prefab.AddComponent<Button>();
		Button _play = Make_Button(_prefab, "Play_Game_Button");
		// Index 0 holds because Make_Button adds its text child before Play_Game_Image is made on
		// the next line. Swapping the two would put the flash on the image.
		_play.transform.GetChild(0).gameObject.AddComponent<TFlash_Text>();	// its "Play_Game_Button_Text"
		Make(_play.gameObject, "Play_Game_Image", typeof(Image), typeof(TFlash_Image));
		Make(_prefab, "Total_Level_Image_Text", typeof(Text));
		// Two sprites are given to the title cell view.
		_prefab.AddComponent<TLevel_Title_CellView>().Play_Sprite_ary = new Sprite[] { Blank_Sprite(), Blank_Sprite() };
	}

	static void Build_Level_Page_CellView()
	{
		GameObject _prefab = Host.New_Prefab("Window/Level_Page_CellView", "Level_Page_CellView");
		// Makes Page_Data_Group0 and Page_Data_Group1. Each group component is added after its
		// group's children exist, and each gets its own click clip and sprite.
		for (int i = 0; i < 2; i++) {
			GameObject _group = Make(_prefab, "Page_Data_Group" + i, typeof(Image), typeof(Button));
			Make(_group, "Level_Label_Text", typeof(Text));
			Make(_group, "Level_Bar_Image0", typeof(Image));
			Make(_group, "Level_Bar_Image", typeof(Image));
			Make(_group, "Level_Bar_Text", typeof(Text));
			Make(_group, "Empty_Image0", typeof(Image));
			Make(_group, "Empty_Image1", typeof(Image));
			TLevel_Page_Group _page_group = _group.AddComponent<TLevel_Page_Group>();
			_page_group.Click_AudioClip = Clip("Page_Click");
			_page_group.Empty_Sprite = Blank_Sprite();
		}
		_prefab.AddComponent<TLevel_Page_CellView>();
	}

	static void Build_Level_Memo_CellView()
	{
		GameObject _prefab = Host.New_Prefab("Window/Level_Memo_CellView", "Level_Memo_CellView");
		// The inner Make builds the group with an Image and a Button; the outer one puts the text
		// inside it.
		Make(Make(_prefab, "Level_Memo_Group", typeof(Image), typeof(Button)), "Level_Memo_Text", typeof(Text));
		_prefab.AddComponent<TLevel_Memo_CellView>().Click_AudioClip = Clip("Memo_Click");
	}

	// Four level slots; a slot's "Lock_Image" carries the text "locked" in place of its lock art.
	static void Build_Level_Datas_CellView()
	{
		GameObject _prefab = Host.New_Prefab("Window/Level_Datas_CellView", "Level_Datas_CellView");
		// All four slots share the name Level_Button, so they are told apart by position; the
		// console's "click Level_Button 3" picks the third active one.
		for (int i = 0; i < 4; i++) {
			GameObject _button = Make_Button(_prefab, "Level_Button").gameObject;
			Make(_button, "Level_Star_Text", typeof(Text));
			// Lock_Text sits under Lock_Image, so the text shows and hides with it.
			Make(Make(_button, "Lock_Image", typeof(Image)), "Lock_Text", typeof(Text)).GetComponent<Text>().text = "locked";
		}
		_prefab.AddComponent<TLevel_Datas_CellView>();
	}
}
