/*
 * Builds the options, leaderboard and account windows under the Canvas. Each gets a Close_Button,
 * and Make_Button also gives it the Close_Button_Text child that the window scripts look up by
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

// The windows that the levels window's buttons open (issue 6): options, leaderboard and account.
public static partial class Title_Scene
{
	static partial void Build_Buttons(GameObject _canvas)
	{
		GameObject _options = Make(_canvas, "Options_Window", typeof(TOptions_Window));
		Make_Button(_options, "Language_Button");
		Make_Button(_options, "Close_Button");

		GameObject _leaderboard = Make(_canvas, "LeaderBoard_Window", typeof(TLeaderBoard_Window));
		Make(_leaderboard, "Users_Text", typeof(Text));
		Make(_leaderboard, "Owner_Rank_Text", typeof(Text));
		Make_Button(_leaderboard, "Close_Button");

		GameObject _account = Make(_canvas, "ExChange_Accout_Window", typeof(TExChange_Accout_Window));
		Make(_account, "Id_Text", typeof(Text));
		Make_Button(_account, "Close_Button");
	}
}
