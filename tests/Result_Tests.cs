/*
 * Tests the result, game-over and helper windows and the play pieces by calling their Show methods
 * directly, on a scene whose levels window is off and whose play window is shown. Get finds
 * components under Canvas by child name, and Open reads a button's interactable flag. Time is
 * advanced with Host.Run_Seconds or with Until. Sounds, music, ads and animations are checked
 * through the lines that Host writes to the scene's Output.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Called as the play window calls them.
public class Result_Tests
{
	// A level started.
	static Game_Scene Playing()
	{
		Game_Scene _scene = Game_Scene.Started();
		// The levels window is turned off and the play window is shown without a level, so the
		// windows under test open over it.
		TLevels_Window.Off();
		TPlay_Sushi_Window.Instance.Show(false);
		return _scene;
	}
	static T Get<T>(string _name) where T : Component => THelper.GetChild_Component<T>(GameObject.Find("Canvas"), _name);
	static bool Open(string _button) => Get<Button>(_button).interactable;

	[Theory, InlineData("Back_Button"), InlineData("Retry_Button"), InlineData("Next_Button")]
	public void Star_Score_Window_counts_the_stars_ranks_and_calls_back(string _button)
	{
		using (var _scene = Playing()) {
			string _called = null;
			// Each callback records the name of the button whose action ran, so a test can check
			// which one fired.
			TStar_Score_Window.Instance.Show(7, 2, 40.5f, 0, () => _called = "Back_Button", () => _called = "Retry_Button", () => _called = "Next_Button");
			// Two stars are earned, but only Star1 is up at first.
			Assert.True(Game_Scene.Shown("Star1") && !Game_Scene.Shown("Star2"));
			// A play time of 40.5 s prints as whole seconds, 40.
			Assert.Equal("40<size=40>sec</size>", _scene.Text("Play_Time_Text"));
			Assert.Equal("sound: Winner", _scene.Output.Last());
			// The rank comes from the server, and the text doesn't start with "Total" until the
			// reply arrives.
			_scene.Until(() => _scene.Text("Rank_Image_Text").StartsWith("Total"));
			Assert.Equal("Total : 1\nYour Rank : 1", _scene.Text("Rank_Image_Text"));
			float _replied = Time.time;
			_scene.Key(KeyCode.Escape);
			// Escape while the buttons are still locked calls nothing.
			Assert.True(_called == null && !Open(_button));
			_scene.Until(() => Game_Scene.Shown("Confetti_FX"), 60);
			Assert.Equal("2", _scene.Text("Old_Stars_Text"));
			// One "sound: Star" line per star earned, so 2 here.
			Assert.Equal(2, _scene.Output.Count("sound: Star".Equals));
			Assert.Contains("music: Bgm/Waiting", _scene.Output);
			_scene.Until(() => Open(_button), 95);
			// The buttons unlock about 3 s after the rank reply, give or take 0.05 s.
			Assert.InRange(Time.time - _replied, 2.95f, 3.05f);
			// Escape is Next.
			if (_button == "Next_Button") _scene.Key(KeyCode.Escape); else _scene.Click(_button);
			Assert.Equal(_button, _called);
			_scene.Until(() => !TStar_Score_Window.Is_Active, 9);
			Assert.False(Game_Scene.Shown("Confetti_FX"));
			// No exception was written to the output during the whole run.
			Assert.DoesNotContain(_scene.Output, _l => _l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void GameOver_Window_unlocks_after_3s_and_takes_Escape_as_Back()
	{
		using (var _scene = Playing()) {
			string _called = null;
			TGameOver_Window.Instance.Show(() => _called = "back", () => _called = "retry");
			Assert.Equal("sound: GameOver_Show", _scene.Output.Last());
			Assert.Equal("Back", _scene.Text("Back_Button_Text"));
			// At 2.9 s the buttons are still locked; by 3.05 s they are open, and an interstitial
			// ad and the GameOver sound have been logged in that order.
			Host.Run_Seconds(2.9f);
			Assert.False(Open("Retry_Button"));
			Host.Run_Seconds(0.15f);
			Assert.True(Open("Back_Button") && Open("Retry_Button"));
			Assert.Equal(new[] { "ad: interstitial", "sound: GameOver" }, _scene.Output.TakeLast(2));
			_scene.Click("Retry_Button");
			Assert.True(_called == "retry" && !TGameOver_Window.Is_Active);
			// Shown with only a back callback; Escape runs back and hides the window.
			TGameOver_Window.Instance.Show(() => _called = "back");
			_scene.Key(KeyCode.Escape);
			Assert.True(_called == "back" && !TGameOver_Window.Is_Active);
		}
	}

	[Theory, InlineData(SystemLanguage.English, "en_US"), InlineData(SystemLanguage.ChineseTraditional, "zh_TW"), InlineData(SystemLanguage.ChineseSimplified, "zh_CN")]
	public void Helper_Window_fades_the_language_picture_in_and_closes(SystemLanguage _language, string _file)
	{
		using (var _scene = Game_Scene.Started()) {
			TGameData.Instance.systemLanguage = _language;
			bool _closed = false;
			THelper_Window.Instance.Show(() => _closed = true);
			var _image = Get<Image>("Helper_Image");
			// The image stays black while its picture loads and turns white once the picture is
			// read.
			Assert.Equal(Color.black, _image.color);
			Assert.Contains("sound: Helper_Show", _scene.Output);
			// The requested picture is chosen by language, so it ends in en_US, zh_TW or zh_CN.
			Assert.EndsWith("/StreamingAssets/Helper_" + _file + ".jpg", _scene.Output.Last());
			_scene.Until(() => Get<TStreamingAssets_Image>("Helper_Image").Is_ReadOK, 30);
			Assert.Equal(Color.white, _image.color);
			Assert.Equal(8, _image.sprite.texture.width);
			_scene.Click("Close_Button");
			Assert.True(_closed && !THelper_Window.Is_Active);
		}
	}

	[Fact]
	public void PuzzleSushi_Plane_pools_pieces_that_move_slice_and_fade()
	{
		using (var _scene = Playing()) {
			var _plane = Get<TPuzzleSushi_Plane>("PuzzleSushi_Plane");
			Vector3 _0 = Vector3.zero, _1 = Vector3.one, _to = new Vector3(100, 50, 0);
			// _put moves to _to and doubles its scale; _sliced is hidden on arrival and a slice
			// image appears in its place.
			var _put = _plane.Show(1, _0, _1, _to, _1 * 2, false);
			var _sliced = _plane.Show(2, _0, _1, _to, _1, true);
			Host.Run_Seconds(0.15f);
			Assert.True(_put.transform.position == _to && _put.transform.localScale == _1 * 2);
			Assert.Contains("sound: Put_Sushi", _scene.Output);
			Assert.False(_sliced.gameObject.activeSelf);
			var _slice = Get<TSushi_Slice_Plane>("Sushi_Slice_Plane").gameObject.GetComponentsInChildren<TSushi_Slice_Image>().Single().gameObject;
			Assert.Equal(_to, _slice.transform.position);
			Host.Run_Seconds(0.85f);
			// The slice image stays up until between 1.0 and 1.15 s after its piece arrived.
			Assert.True(_slice.activeSelf);
			Host.Run_Seconds(0.15f);
			Assert.False(_slice.activeSelf);
			// A hidden piece is handed out again by the next Show rather than a new one being
			// made.
			Assert.Same(_sliced, _plane.Show(0, _0, _1, _to, _1, false));
			var _image = _put.GetComponent<Image>();
			_put.FaderOut(0.5f);
			Host.Run_Seconds(0.45f);
			// FaderOut(0.5) leaves the alpha at 1 through 0.45 s; by 0.8 s the alpha is 0 and the
			// scale has gone from 2 to 1.5.
			Assert.Equal(1, _image.color.a);
			Host.Run_Seconds(0.35f);
			Assert.True(_image.color.a == 0 && _put.transform.localScale == _1 * 1.5f);
			_plane.ClearAll();
			// ClearAll leaves no piece under the plane.
			Assert.Empty(_plane.gameObject.GetComponentsInChildren<TPuzzleSushi_Image>());
		}
	}

	[Fact]
	public void Pieces_flip_in_show_states_go_up_and_down_hide_and_play_clips()
	{
		using (var _scene = Playing()) {
			var _png = Get<TPuzzlePng_Image>("PuzzlePng (13)");
			_png.Show(0.2f);
			Host.Run_Seconds(0.2f);
			// Show(0.2) keeps the piece at scale zero for 0.2 s; by 0.5 s it is at full scale,
			// unrotated, with a Fire_Work_FX at its position.
			Assert.True(_png.transform.localScale == Vector3.zero && !Game_Scene.Shown("Fire_Work_FX"));
			Host.Run_Seconds(0.3f);
			Assert.True(_png.transform.localScale == Vector3.one && _png.transform.localRotation.eulerAngles == Vector3.zero);
			Assert.Equal(_png.transform.position, GameObject.Find("Fire_Work_FX").transform.position);

			var _block = Get<TPuzzleBlock_Image>("PuzzleBlock (5)");
			_block.Display_State(2);
			_block.Display_State(3);
			Assert.Same(_block.State_Sprite_ary[2], _block.GetComponent<Image>().sprite);

			var _sushi = Get<TSushi_Block_Image>("Sushi_Block_Image");
			_sushi.Disp_Down();
			Assert.True(_sushi.IsDown());
			_sushi.Disp_Up();
			Assert.True(!_sushi.IsDown() && _sushi.GetComponent<Image>().color == Color.white);

			// Hidden, its usual state, until shown; its animation plays.
			var _chef = Get<TChef_Hints_Image>("Chef_Hints_Image");
			_chef.Hide();
			// Once shown, the hint stays up a little under 3 s and then hides itself.
			_chef.Show();
			Assert.Equal("animation: Chef_Hints_Image", _scene.Output.Last());
			Host.Run_Seconds(2.95f);
			Assert.True(Game_Scene.Shown("Chef_Hints_Image"));
			Host.Run_Seconds(0.1f);
			Assert.False(Game_Scene.Shown("Chef_Hints_Image"));

			// Animation events call their methods by name.
			var _anime = Get<TTitle_PlayAnime_AudioClip>("Title_PlayAnime");
			foreach (string _clip in new[] { "Swoosh", "Sushi_Down", "Star", "Chef_Exultation_1", "Chef_Exultation_3", "FaderIn" }) {
				// These are non-public methods that animation events reach by name, so reflection
				// calls them here; each one logs "sound: " plus its clip name.
				typeof(TTitle_PlayAnime_AudioClip).GetMethod("Play_" + _clip + "_AudioClip", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_anime, null);
				Assert.Equal("sound: " + _clip, _scene.Output.Last());
			}
		}
	}

	[Theory, InlineData(typeof(TPuzzleBlock_Plane), "PuzzleBlock"), InlineData(typeof(TPuzzlePng_Plane), "PuzzlePng")]
	public void Context_menu_lays_144_children_in_a_12_by_12_grid(System.Type _plane, string _child)
	{
		using (var _scene = Playing()) {
			var _o = GameObject.Find(_child + "_Plane");
			// Finds the single non-public instance method that carries ContextMenu and invokes it
			// on the plane's own component.
			_plane.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Single(_m => _m.GetCustomAttribute<ContextMenu>() != null).Invoke(_o.GetComponentsInChildren<MonoBehaviour>().First(_plane.IsInstanceOfType), null);
			Vector2 At(int i) => THelper.GetChild_Component<RectTransform>(_o, _child + " (" + i + ")").anchoredPosition;
			// Children fill rows left to right, then downward, from (-352, 352) to (352, -352):
			// 704 over 11 gaps gives a 64-unit step.
			Assert.Equal(new[] { new Vector2(-352, 352), new Vector2(352, 352), new Vector2(352, -352) }, new[] { 0, 11, 143 }.Select(At));
			// All 144 children end up at distinct positions.
			Assert.Equal(144, Enumerable.Range(0, 144).Select(At).Distinct().Count());
		}
	}
}
