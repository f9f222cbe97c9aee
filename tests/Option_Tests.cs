/*
 * Tests the levels window's option, leaderboard, account and link buttons on a started scene.
 * Fade_To and Close check the fade that wraps each window: Fader_Image covers the screen before
 * the window appears and again while it leaves. Both helpers wait at most 30 frames for the fade
 * to clear.
 */
using System;
using UnityEngine;
using Xunit;

// The levels window's buttons (issue 6): options, leaderboard, account, links.
public class Option_Tests
{
	// Clicks _button; the screen fades to black, _window shows, then the fade clears.
	static void Fade_To(Game_Scene _scene, string _button, string _window)
	{
		_scene.Click(_button);
		// Right after the click only the fader is up; the window waits for the fade.
		Assert.True(Game_Scene.Shown("Fader_Image") && !Game_Scene.Shown(_window));
		_scene.Until(() => Game_Scene.Shown(_window) && !Game_Scene.Shown("Fader_Image"), 30);
	}
	static void Close(Game_Scene _scene, string _window)
	{
		_scene.Click("Close_Button");
		// The window stays up through the fade and is hidden only once the fader clears.
		Assert.True(Game_Scene.Shown(_window));
		_scene.Until(() => !Game_Scene.Shown(_window) && !Game_Scene.Shown("Fader_Image"), 30);
		Assert.True(Game_Scene.Shown("Levels_Window"));
	}

	[Fact]
	public void Options_language_change_reloads_the_levels_window_labels()
	{
		using (var _scene = Game_Scene.Started()) {
			Fade_To(_scene, "Options_Button", "Options_Window");
			Assert.Equal("English", _scene.Text("Language_Button_Text"));
			Assert.False(TOptions_Window.Instance.Change_SystemLanguage);
			// One click steps the language on to Traditional Chinese and marks the change.
			_scene.Click("Language_Button");
			Assert.Equal("繁體中文", _scene.Text("Language_Button_Text"));
			Assert.True(TOptions_Window.Instance.Change_SystemLanguage);
			// The levels window keeps its old labels while options are open; they are reloaded in
			// the new language when the options window closes.
			Assert.StartsWith("Rank -- ", _scene.Text("Rank_Image_Text"));
			Close(_scene, "Options_Window");
			Assert.StartsWith("排名 -- ", _scene.Text("Rank_Image_Text"));
			Assert.Equal(SystemLanguage.ChineseTraditional, TGameData.Instance.systemLanguage);
		}
	}

	[Fact]
	public void A_language_without_texts_reads_English_and_steps_to_English()
	{
		using (var _scene = Game_Scene.Started()) {
			// Forcing Unknown and rereading the texts makes the menu fall back to the English
			// texts.
			TGameData.Instance.systemLanguage = SystemLanguage.Unknown;
			TText_Datas.Instance.Init();
			Assert.Equal("Exit", TText_Datas.Instance.Get_Menu_Text(TText_Datas.MENUTEXT.Exit));
			Fade_To(_scene, "Options_Button", "Options_Window");
			Assert.Equal("English", _scene.Text("Language_Button_Text"));
			// From a language without texts, the button steps straight to English.
			_scene.Click("Language_Button");
			Assert.Equal(SystemLanguage.English, TGameData.Instance.systemLanguage);
			Assert.True(TOptions_Window.Instance.Change_SystemLanguage);
		}
	}

	[Fact]
	public void Rank_button_fades_to_the_players_ranked_by_stars()
	{
		using (var _scene = Game_Scene.Started()) {
			string _other = Client_Tests.Other_Player(_scene, 3, 3);
			// The owner passes level 1 with 2 stars; the other player's 6 stars rank first, so the
			// owner is 2nd of 2.
			Client_Tests.Ask(_scene, TEventArgs.IDs.Ret_Update_LeaderBoard, () => TTitle_Client.Instance.Req_Update_LeaderBoard(1, 2, 9));
			Fade_To(_scene, "Rank_Button", "LeaderBoard_Window");
			// The list reads "Ranking..." until the reply arrives.
			_scene.Until(() => _scene.Text("Users_Text") != "Ranking...");
			Assert.Equal("1st  " + _other + "  6\n2nd  " + TUsers.Instance.Owner.Id + "  2", _scene.Text("Users_Text"));
			Assert.Equal("Rank 2nd / 2", _scene.Text("Owner_Rank_Text"));
			Close(_scene, "LeaderBoard_Window");
		}
	}

	[Fact]
	public void Account_shows_the_Id_and_links_open_their_addresses()
	{
		using (var _scene = Game_Scene.Started()) {
			_scene.Click("ExcageAccount_Button");
			Assert.Equal(TUsers.Instance.Owner.Id, _scene.Text("Id_Text"));
			_scene.Click("Close_Button");
			Assert.False(Game_Scene.Shown("ExChange_Accout_Window"));
			_scene.Click("Mivotec_Button");
			_scene.Click("Rate_Button");
			string[] _urls = { "https://www.puzzle-studio.example/", "market://details?id=com.example.puzzlegame" };
			// Each link click records its address in Host.Opened_Urls and writes an "open url:"
			// line to the output, both in click order.
			Assert.Equal(_urls, Host.Opened_Urls);
			Assert.Equal(Array.ConvertAll(_urls, _u => "open url: " + _u), _scene.Output.FindAll(_l => _l.StartsWith("open url:")));
		}
	}
}
