/*
 * Tests the title scene from its start to the levels window, then its Play, Continue, Exit and
 * free-hints jobs. The shared helpers write a save into the logged-in user's cache folder and
 * start a second Game_Scene on the same server URL, so that the same user logs in again. Another
 * helper passes a level through the leaderboard request and waits for the owner's leaderboard data
 * to come back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The title scene's jobs (issue 4), through the scene that the player builds.
public class Title_Tests
{
	// A save file of the logged-in user; the title data reads it.
	internal static string Write_Save(string _text)
	{
		// The path uses Owner.Id, so the first scene must already be logged in.
		string _file = Application.temporaryCachePath + "/user/" + TUsers.Instance.Owner.Id + "/save.txt";
		Directory.CreateDirectory(Path.GetDirectoryName(_file));
		File.WriteAllText(_file, _text);
		return _file;
	}
	// The game run again on this machine: the same device logs into the same user.
	internal static Game_Scene Again(Game_Scene _scene)
	{
		// The new scene reuses the first scene's server, which the first scene still disposes.
		Game_Scene _again = new Game_Scene(_scene.Server.Url);
		_again.Until(Game_Scene.Ready);
		return _again;
	}
	internal static void Pass(Game_Scene _scene, int _level, int _star)
	{
		// Clearing the owner data first makes the wait below see the new reply rather than an old
		// one.
		TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data = null;
		TTitle_Client.Instance.Req_Update_LeaderBoard(_level, _star, 10);
		_scene.Until(() => TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data != null);
	}

	[Fact]
	public void Start_hides_every_window_logs_in_and_shows_the_levels_with_music_and_banner()
	{
		using (var _scene = new Game_Scene(2500, "Welcome")) {
			Host.Run_Frame();
			// After one frame the busy window and fader are up, and each listed window is hidden.
			Assert.True(Game_Scene.Shown("Busy_Window") && Game_Scene.Shown("Fader_Image"));
			Assert.DoesNotContain(new[] { "Levels_Window", "Memo_Window", "Message_Window", "Message_Toast", "Play_Save_Window", "Play_Sushi_Window", "Levels_Page_Window", "Unlocked_Level_Window", "Options_Window", "LeaderBoard_Window", "Pause_Game_Window", "Info_Window" }, Game_Scene.Shown);
			_scene.Until(Game_Scene.Ready);
			Assert.False(string.IsNullOrEmpty(TUsers.Instance.Owner.Id));
			Assert.Equal(2501, TLevel_Datas.Instance.Total_CC);
			Assert.StartsWith("Rank -- / ", _scene.Text("Rank_Image_Text"));
			Assert.Contains("music: Bgm/Title", _scene.Output);
			Assert.True(THelper.Is_AdMob_Banner_Show());
			// A new user starts with 3 hints.
			Assert.Equal("3", _scene.Text("Hints_Button_Text"));
			_scene.Until(() => Game_Scene.Shown("Level_Memo_Text"), 5);
			Assert.Equal("Welcome", _scene.Text("Level_Memo_Text"));
			_scene.Until(() => !Game_Scene.Shown("Fader_Image"), 30);
		}
	}

	[Fact]
	public void Play_fetches_the_first_level_not_passed()
	{
		using (var _scene = Game_Scene.Started()) {
			Pass(_scene, 1, 1);
			_scene.Click("Play_Game_Button");
			Assert.True(Game_Scene.Shown("Busy_Window"));
			_scene.Until(() => Game_Scene.Shown("Play_Sushi_Window"));
			// Level 1 is passed, so Play fetches level 2.
			Assert.Equal("2", _scene.Text("Level_Text"));
			Assert.Equal("3", _scene.Text("Hints_Button_Text"));
			Assert.Equal(8, TPlay_Sushi_Window.Instance.Level_Data.Split('\n').Length);
			Assert.False(Game_Scene.Shown("Levels_Window") || Game_Scene.Shown("Busy_Window"));
		}
	}

	[Fact]
	public void Play_failing_shows_the_message_whose_OK_fetches_the_title_data_again()
	{
		using (var _scene = Game_Scene.Started(1)) {
			Pass(_scene, 1, 3);	// no level left to play: the fetch fails
			_scene.Click("Play_Game_Button");
			_scene.Until(() => Game_Scene.Shown("Message_Window"));
			Assert.Equal("Unable to communicate\nwith the server.", _scene.Text("Title_Text") + "\n" + _scene.Text("Message_Text"));
			Assert.False(Game_Scene.Shown("Cancel_Button") || Game_Scene.Shown("Play_Sushi_Window"));
			_scene.Click("OK_Button");
			Assert.False(Game_Scene.Shown("Message_Window") || Game_Scene.Shown("Levels_Window"));
			_scene.Until(Game_Scene.Ready);
			// One passed level out of the page's 1000 gives 0.1%.
			Assert.Equal("0.1%", _scene.Text("Level_Bar_Text"));
		}
	}

	[Fact]
	public void Continue_plays_the_saved_level_New_the_first_not_passed_Close_neither()
	{
		using (var _first = Game_Scene.Started()) {
			string _save = "[SaveData]\nLevel=7\n01234\n43210\n";
			string _file = Write_Save(_save);
			using (var _scene = Again(_first)) {
				_scene.Click("Play_Game_Button");
				_scene.Click("Close_Button");
				// Closing the save window plays nothing and fetches nothing.
				Assert.False(Game_Scene.Shown("Play_Save_Window") || Game_Scene.Shown("Busy_Window"));
				_scene.Click("Play_Game_Button");
				_scene.Click("New_Button");
				_scene.Until(() => Game_Scene.Shown("Play_Sushi_Window"));
				Assert.Equal("1", _scene.Text("Level_Text"));
				TTitle_Manger.Instance.OnNext_Req_Title_Data();	// back, as the result window does
				_scene.Until(Game_Scene.Ready);
				_scene.Click("Play_Game_Button");
				_scene.Click("Continue_Button");
				Assert.False(Game_Scene.Shown("Play_Save_Window") || Game_Scene.Shown("Levels_Window"));
				Assert.Equal("7", _scene.Text("Level_Text"));
				// Continue plays the save's level, 7, with the save's whole text as the level
				// data.
				Assert.Equal(_save, TPlay_Sushi_Window.Instance.Level_Data);
			}
			File.Delete(_file);
		}
	}

	[Fact]
	public void Exit_asks_No_and_Escape_hide_OK_fades_out_and_quits()
	{
		using (var _scene = Game_Scene.Started()) {
			_scene.Click("Exit_Button");
			Assert.Equal(new[] { "Exit", "Leave the game?", "OK", "No" }, new[] { "Title_Text", "Message_Text", "OK_Button_Text", "Cancel_Button_Text" }.Select(_scene.Text));
			_scene.Click("Cancel_Button");
			Assert.False(Game_Scene.Shown("Message_Window"));
			_scene.Key(KeyCode.Escape);
			Assert.Equal("Leave the game?", _scene.Text("Message_Text"));
			// Escape opens the exit message, and a second Escape hides it.
			_scene.Key(KeyCode.Escape);
			Assert.False(Game_Scene.Shown("Message_Window"));
			_scene.Key(KeyCode.Escape);
			_scene.Click("OK_Button");
			Assert.True(Game_Scene.Shown("Fader_Image"));
			Assert.False(Host.Quit_Requested);
			// The quit is requested only after the fade, within 20 frames.
			_scene.Until(() => Host.Quit_Requested, 20);
		}
	}

	[Fact]
	public void Free_hints_toast_then_the_hints_count_grows_by_5()
	{
		using (var _scene = Game_Scene.Started()) {
			_scene.Click("Hints_Button");
			Assert.False(Game_Scene.Shown("Free_Hits_Image"));
			_scene.Until(() => Game_Scene.Shown("Message_Toast"));
			Assert.Equal("Free hints received.\nYou got 5 hints.", _scene.Text("Message_Text"));
			Host.Run_Seconds(4.8f);
			// After 4.8 s the count is still 3; it grows to 8 only once the toast is gone.
			Assert.Equal("3", _scene.Text("Hints_Button_Text"));
			_scene.Until(() => !Game_Scene.Shown("Message_Toast"), 12);
			Assert.Equal("8", _scene.Text("Hints_Button_Text"));
		}
	}
}
