/*
 * Tests the levels list and the page of level slots by driving a started Game_Scene with clicks
 * and frames and then reading the shown texts. The helpers find active components by name prefix
 * and rebuild each slot's printed text from its child texts. They sort slots by their leading
 * level number, so the assertions don't depend on the order in which the engine returns objects.
 * Tests that need progress or a save first pass levels through Title_Tests.Pass, or write a save
 * and start the game again, before they open a page.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The levels list and the page of levels (issue 5), through the scene that the player builds.
public class Levels_Tests
{
	/// <summary>
	/// Matches by prefix, so every object whose name begins with _name counts, and the order is the
	/// engine's own.
	/// </summary>
	static T[] All<T>(string _name) where T : Component { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().Where(_c => _c.name.StartsWith(_name)).ToArray(); }
	static string[] Texts(string _name) { return All<Text>(_name).Select(_t => _t.text).ToArray(); }
	// A level slot as the player prints it: "5 ☆☆☆ locked".
	static string Slot(Button _b) { return string.Join(" ", _b.GetComponentsInChildren<Text>().Select(_t => _t.text)); }
	/// <summary>
	/// The first space-separated word of a slot is parsed as its level number, so "2001 ☆☆☆" sorts
	/// as 2001; a slot whose first text isn't a number would throw here.
	/// </summary>
	static string[] Slots() { return All<Button>("Level_Button").Select(Slot).OrderBy(_s => int.Parse(_s.Split(' ')[0])).ToArray(); }
	static void Click_Level(Game_Scene _scene, int _level)
	{
		// FindIndex counts from 0 while Click's _n counts from 1, hence the + 1.
		_scene.Click("Level_Button", Array.FindIndex(All<Button>("Level_Button"), _b => Slot(_b).Split(' ')[0] == _level.ToString()) + 1);
	}
	static void Open_Page(Game_Scene _scene, int _n = 1)
	{
		_scene.Click("Page_Data_Group0", _n);
		// The page is fetched from the server and Busy_Image covers it until the levels arrive, so
		// callers can read the slots as soon as this returns.
		_scene.Until(() => !Game_Scene.Shown("Busy_Image"));
	}
	// The alphas that the text shows over a second.
	static float[] Alphas(string _name)
	{
		Text _text = GameObject.Find(_name).GetComponent<Text>();
		// Samples one alpha per frame for 30 frames, then keeps only the distinct values, sorted:
		// a steady text gives { 1 }, and a text that alternates between two alphas gives both.
		return Enumerable.Range(0, 30).Select(_i => { Host.Run_Frame(); return _text.color.a; }).Distinct().OrderBy(_a => _a).ToArray();
	}

	[Fact]
	public void Levels_list_shows_the_title_the_pages_and_the_notices()
	{
		using (var _scene = Game_Scene.Started(2500, "Notice A")) {
			Assert.Equal("2500", _scene.Text("Total_Level_Image_Text"));
			Assert.Equal("Play", _scene.Text("Play_Game_Button_Text"));
			// Without a save the Play text stays fully opaque, unlike the flashing Continue in the
			// save test.
			Assert.Equal(new[] { 1f }, Alphas("Play_Game_Button_Text"));
			// With 2500 levels the labels run in steps of 1000, and the last one stops at 2500.
			Assert.Equal(new[] { "1 ~ 1000", "1001 ~ 2000", "2001 ~ 2500" }, Texts("Level_Label_Text"));
			Assert.Equal(new[] { "0%", "0%", "0%" }, Texts("Level_Bar_Text"));
			// Only three pages exist for 2500 levels, so the fourth page button is locked.
			Assert.Equal(new[] { true, true, true, false }, All<Button>("Page_Data_Group").Select(_b => _b.interactable));
			Assert.Equal("Notice A", _scene.Text("Level_Memo_Text"));
			_scene.Click("Level_Memo_Group");
			Assert.Equal("Notice A", _scene.Text("Message_Text"));
			_scene.Click("OK_Button");
			Assert.False(Game_Scene.Shown("Memo_Window"));
		}
	}

	[Fact]
	public void Page_of_levels_is_busy_until_they_arrive_scrolls_closes_and_plays_a_level()
	{
		using (var _scene = Game_Scene.Started()) {
			Player.Run("click Page_Data_Group0 2");
			// Right after the click the page is awaited: the busy image is up and the levels
			// window is gone.
			Assert.True(Game_Scene.Shown("Busy_Image"));
			Assert.False(Game_Scene.Shown("Levels_Window"));
			_scene.Until(() => !Game_Scene.Shown("Busy_Image"));
			// A page shows 20 slots; nothing has been passed, so only its first level is open.
			Assert.Equal(Enumerable.Range(2001, 20).Select(_l => _l + (_l == 2001 ? " ☆☆☆" : " ☆☆☆ locked")), Slots());
			// After scrolling by 29760 the visible slots are the page's last four levels.
			Player.Run("scroll Scroller 29760");
			Assert.Equal(new[] { "2497", "2498", "2499", "2500" }, Slots().Select(_s => _s.Split(' ')[0]));
			_scene.Click("Close_Button");
			Assert.True(Game_Scene.Ready() && !Game_Scene.Shown("Levels_Page_Window"));
			Player.Run("click Page_Data_Group0 2");
			Assert.False(Game_Scene.Shown("Busy_Image"));	// held already
			Assert.Equal("2001 ☆☆☆", Slots()[0]);
			Click_Level(_scene, 2001);
			_scene.Until(() => Game_Scene.Shown("Play_Sushi_Window"));
			Assert.Equal("2001", _scene.Text("Level_Text"));
			Assert.False(Game_Scene.Shown("Levels_Page_Window"));
		}
	}

	[Fact]
	public void Locked_level_asks_Cancel_only_closes_OK_plays_it()
	{
		using (var _scene = Game_Scene.Started()) {
			Open_Page(_scene);
			Click_Level(_scene, 5);
			// A locked level asks before it plays.
			Assert.Equal("This level is locked.\nPlay it anyway?", _scene.Text("Message_Text"));
			_scene.Click("Cancel_Button");
			Assert.False(Game_Scene.Shown("Unlocked_Level_Window") || Game_Scene.Shown("Busy_Window"));
			Assert.True(Game_Scene.Shown("Levels_Page_Window"));
			Click_Level(_scene, 5);
			_scene.Click("OK_Button");
			_scene.Until(() => Game_Scene.Shown("Play_Sushi_Window"));
			Assert.Equal("5", _scene.Text("Level_Text"));
		}
	}

	[Fact]
	public void Passed_levels_show_their_stars_move_the_lock_on_and_fill_the_page_bar()
	{
		using (var _scene = Game_Scene.Started()) {
			// Passing level 1 with 2 stars and level 2 with 3 stars opens level 3, while level 4
			// stays locked.
			Title_Tests.Pass(_scene, 1, 2);
			Title_Tests.Pass(_scene, 2, 3);
			Open_Page(_scene);
			Assert.Equal(new[] { "1 ★★☆", "2 ★★★", "3 ☆☆☆", "4 ☆☆☆ locked" }, Slots().Take(4));
			_scene.Click("Close_Button");
			// Two passed levels out of the first page's 1000 give 0.2%.
			Assert.Equal(new[] { "0.2%", "0%", "0%" }, Texts("Level_Bar_Text"));
		}
	}

	[Fact]
	public void With_a_save_the_title_flashes_Continue_and_a_level_asks_too()
	{
		using (var _first = Game_Scene.Started()) {
			string _save = "[SaveData]\nLevel=9\n";
			string _file = Title_Tests.Write_Save(_save);
			using (var _scene = Title_Tests.Again(_first)) {
				Assert.Equal("Continue", _scene.Text("Play_Game_Button_Text"));
				// With a save the Continue text flashes between alpha 0.25 and 1.
				Assert.Equal(new[] { 0.25f, 1f }, Alphas("Play_Game_Button_Text"));
				Open_Page(_scene, 2);
				Click_Level(_scene, 2001);
				// With a save, a level click asks first; New plays the clicked level, so the level
				// data differs from the save text.
				_scene.Click("New_Button");
				_scene.Until(() => Game_Scene.Shown("Play_Sushi_Window"));
				Assert.Equal("2001", _scene.Text("Level_Text"));
				Assert.NotEqual(_save, TPlay_Sushi_Window.Instance.Level_Data);
			}
			// The save is deleted once the second scene is disposed, so later tests start without
			// it.
			File.Delete(_file);
		}
	}
}
