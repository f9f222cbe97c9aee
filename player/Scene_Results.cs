/*
 * Builds the star-score, game-over and helper windows with their buttons, texts and clips. It then
 * fills the Play_Sushi_Window made by Build_Windows with the puzzle planes, so it runs after that
 * method. The blocks and pngs are 144 named children each, and every block shares one set of three
 * sprites.
 */
using UnityEngine;
using UnityEngine.UI;

// The result and help windows (issue 7) and, under the play window, the puzzle pieces.
public static partial class Title_Scene
{
	static partial void Build_Results(GameObject _canvas)
	{
		GameObject _score = Make(_canvas, "Star_Score_Window", typeof(TStar_Score_Window));
		// Back, Retry and Next sit directly under the score window.
		foreach (string _name in new[] { "Back_Button", "Retry_Button", "Next_Button" }) Make_Button(_score, _name);
		for (int i = 0; i < 3; i++) Make(_score, "Star" + i, typeof(Image));
		foreach (string _name in new[] { "Old_Stars_Text", "Rank_Image_Text", "Play_Time_Text" }) Make(_score, _name, typeof(Text));
		Make(_score, "SpeedLine_Image", typeof(Image));
		TStar_Score_Window _score_window = _score.GetComponent<TStar_Score_Window>();
		_score_window.Star_AudioClip = Clip("Star");
		_score_window.Winner_AudioClip = Clip("Winner");

		GameObject _game_over = Make(_canvas, "GameOver_Window", typeof(TGameOver_Window));
		// Here Back and Retry sit under a Button_Group rather than directly under the window.
		GameObject _group = Make(_game_over, "Button_Group");
		Make_Button(_group, "Back_Button");
		Make_Button(_group, "Retry_Button");
		_game_over.GetComponent<TGameOver_Window>().Show_AudioClip = Clip("GameOver_Show");

		GameObject _helper = Make(_canvas, "Helper_Window", typeof(THelper_Window));
		Make(_helper, "Helper_Image", typeof(Image), typeof(TStreamingAssets_Image));
		Make_Button(_helper, "Close_Button");
		_helper.GetComponent<THelper_Window>().Show_AudioClip = Clip("Helper_Show");

		// The puzzle pieces, where the play window holds them; the play itself is not part of this project.
		GameObject _play = THelper.GetChild_GameObject(_canvas, "Play_Sushi_Window");
		// The sushi prefab is handed to the plane as a component reference on the line after next.
		GameObject _sushi = Host.New_Prefab("Window/PuzzleSushi_Image", "PuzzleSushi_Image");
		_sushi.AddComponent<Image>();
		_sushi.AddComponent<TPuzzleSushi_Image>().Type_Sprite_ary = Blank_Sprites(4);
		Make(_play, "PuzzleSushi_Plane", typeof(TPuzzleSushi_Plane)).GetComponent<TPuzzleSushi_Plane>().PuzzleSushi_Image_prefab = _sushi.GetComponent<TPuzzleSushi_Image>();
		GameObject _blocks = Make(_play, "PuzzleBlock_Plane", typeof(TPuzzleBlock_Plane));
		GameObject _pngs = Make(_play, "PuzzlePng_Plane", typeof(TPuzzlePng_Plane));
		// A single array of three sprites is assigned to every block rather than one array per
		// block.
		Sprite[] _states = Blank_Sprites(3);
		// Names run from "PuzzleBlock (0)" to "PuzzleBlock (143)", and the same for PuzzlePng.
		for (int i = 0; i < 144; i++) {
			Make(_blocks, "PuzzleBlock (" + i + ")", typeof(Image), typeof(TPuzzleBlock_Image)).GetComponent<TPuzzleBlock_Image>().State_Sprite_ary = _states;
			Make(_pngs, "PuzzlePng (" + i + ")", typeof(Image), typeof(TPuzzlePng_Image));
		}
		Make(_play, "Chef_Hints_Image", typeof(Image), typeof(Animation), typeof(TChef_Hints_Image));
		Make(_play, "Sushi_Block_Image", typeof(Image), typeof(TSushi_Block_Image));
		Make(_play, "Title_PlayAnime", typeof(TTitle_PlayAnime_AudioClip));
	}

	/// <summary>
	/// Each entry is a separate 1x1 sprite; a count of 0 gives an empty array.
	/// </summary>
	static Sprite[] Blank_Sprites(int _count)
	{
		Sprite[] _sprites = new Sprite[_count];
		for (int i = 0; i < _count; i++) _sprites[i] = Blank_Sprite();
		return _sprites;
	}
}
