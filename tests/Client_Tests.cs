/*
 * Drives the game's title client against a server through a Game_Scene: a test sends a request,
 * then runs frames until the matching reply event is raised. Replies subscribes to
 * TEventArgs.OnEventArgs for its lifetime and collects every event raised. Ask wraps one send in
 * such a collector and returns the first reply with the asked ID, so replies from before the send
 * are not counted. Other_Player skips the client and posts Login and Update_LeaderBoard forms
 * straight to the server URL to give the board a rival. Each test builds its own scene and
 * disposes it at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using SimpleJson;
using UnityEngine;
using Xunit;

// The client and the server stand-in (issue 3), through the title scene.
public class Client_Tests
{
	// Every reply raised while it lives.
	sealed class Replies : List<TEventArgs>, IDisposable
	{
		/// <summary>
		/// The list's own Add is the handler, so events are kept in the order raised; Dispose must
		/// run, as the using blocks ensure, or the handler stays on the static event.
		/// </summary>
		public Replies() { TEventArgs.OnEventArgs += Add; }
		public void Dispose() { TEventArgs.OnEventArgs -= Add; }
	}
	// Sends, then runs frames until the reply _id comes.
	internal static TEventArgs Ask(Game_Scene _scene, TEventArgs.IDs _id, Action _send)
	{
		// The collector exists before _send runs, so a reply raised during _send itself is still
		// caught.
		using (Replies _replies = new Replies()) {
			_send();
			// If several replies with _id arrive, First returns the earliest.
			_scene.Until(() => _replies.Any(e => e.ID == _id));
			return _replies.First(e => e.ID == _id);
		}
	}
	static TTitle_Client Client { get { return TTitle_Client.Instance; } }
	/// <summary>
	/// The result is the Level field of the reply, the level the server chose; the first test shows
	/// 0 giving the first level not yet passed.
	/// </summary>
	static int Play(Game_Scene _scene, int _level) { return Ask(_scene, TEventArgs.IDs.Ret_Play_Game, () => Client.Req_Play_Game(_level)).Get<int>("Level"); }
	static TLeaderBoard_User_Data Update(Game_Scene _scene, int _level, int _star)
	{
		// Play time is fixed at 12.5, and the result is read from the TLeaderBoard_Datas singleton
		// rather than from the reply.
		Ask(_scene, TEventArgs.IDs.Ret_Update_LeaderBoard, () => Client.Req_Update_LeaderBoard(_level, _star, 12.5f));
		return TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data;
	}
	// Another player, who gets the given stars on levels 1, 2, ... straight from the server.
	internal static string Other_Player(Game_Scene _scene, params int[] _stars)
	{
		using (HttpClient _http = new HttpClient()) {
			// Each post sends the fields URL-encoded to server URL plus command and decodes the
			// reply text into a JsonObject; .Result blocks, so no frames run meanwhile.
			Func<string, Dictionary<string, string>, JsonObject> _post = (_cmd, _fields) => (JsonObject)THelper.Decode_WWW_Data(
				_http.PostAsync(_scene.Server.Url + _cmd, new FormUrlEncodedContent(_fields)).Result.Content.ReadAsStringAsync().Result);
			// The device ID "other" logs in as a second player, and the returned Id goes with
			// every later post.
			string _id = (string)_post("Login", new Dictionary<string, string> { ["Device_ID"] = "other" })["Id"];
			for (int i = 0; i < _stars.Length; i++)
				_post("Update_LeaderBoard", new Dictionary<string, string> { ["Id"] = _id, ["Level"] = "" + (i + 1), ["Star"] = "" + _stars[i], ["Play_Time"] = "9" });
			return _id;
		}
	}

	[Fact]
	public void Play_Game_fetches_the_first_level_not_passed_and_the_same_board_for_a_level()
	{
		using (var _scene = Game_Scene.Started()) {
			Assert.Equal(1, Play(_scene, 0));
			string _board = TPlay_Sushi_Window.Instance.Level_Data;
			Assert.Equal(8, _board.Split('\n').Length);
			_scene.Until(() => Game_Scene.Shown("Play_Sushi_Window"), 5);
			// Zero stars do not pass level 1, so the next Play still returns 1; one star passes it
			// and Play(0) moves on to 2.
			Update(_scene, 1, 0);
			Assert.Equal(1, Play(_scene, 0));
			Update(_scene, 1, 1);
			Assert.Equal(2, Play(_scene, 0));
			Assert.NotEqual(_board, TPlay_Sushi_Window.Instance.Level_Data);
			Assert.Equal(1, Play(_scene, 1));
			Assert.Equal(_board, TPlay_Sushi_Window.Instance.Level_Data);
		}
	}

	[Fact]
	public void Play_Game_with_the_server_down_shows_the_message()
	{
		using (var _scene = Game_Scene.Started()) {
			_scene.Server.Dispose();
			_scene.Until(() => Game_Scene.Shown("Play_Game_Button"), 5);
			_scene.Click("Play_Game_Button");
			_scene.Until(() => Game_Scene.Shown("Message_Window"));
			Assert.Equal("Unable to communicate", _scene.Text("Title_Text"));
			Assert.Equal("with the server.", _scene.Text("Message_Text"));
			Assert.False(Game_Scene.Shown("Play_Sushi_Window"));
		}
	}

	[Fact]
	public void Update_LeaderBoard_keeps_the_best_stars_and_ranks_among_all_players()
	{
		using (var _scene = Game_Scene.Started()) {
			TLeaderBoard_User_Data _owner = Update(_scene, 5, 3);
			// The first score: index 0, 3 stars, one player on the board.
			Assert.Equal(new[] { 0, 3, 1 }, new[] { _owner.Idx, _owner.Star, TLeaderBoard_Datas.Instance.Total_CC });
			// A worse score on the same level keeps the best 3.
			Assert.Equal(3, Update(_scene, 5, 1).Star);
			Other_Player(_scene, 3, 2);
			TEventArgs _reply = Ask(_scene, TEventArgs.IDs.Ret_Update_LeaderBoard, () => Client.Req_Update_LeaderBoard(6, 1, 3));
			// The rival has 3 + 2 = 5 stars, the owner 3 + 1 = 4, so the owner is second (index 1)
			// of 2 players.
			Assert.Equal(new[] { 1, 4, 2 }, new[] { _reply.Get<int>("Idx"), _reply.Get<int>("Star"), _reply.Get<int>("Total_CC") });
			_owner = TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data;
			Assert.Equal(new[] { 1, 4, 2 }, new[] { _owner.Idx, _owner.Star, TLeaderBoard_Datas.Instance.Total_CC });
			Ask(_scene, TEventArgs.IDs.Ret_Title_Data, Client.Req_Title_Data);
			_scene.Until(() => _scene.Text("Rank_Image_Text") == "Rank 2nd / 2", 5);
		}
	}

	[Fact]
	public void Level_Page_Data_is_held_until_the_title_data_drops_it()
	{
		using (var _scene = Game_Scene.Started(2000)) {
			Assert.Null(TLevel_Page_Datas.Instance.Get_Level_Page_Data(2));
			Assert.NotNull(TLevel_Page_Datas.Instance.Get_Level_Page_Data(1));
			bool _held = true;
			// False means the page was not held and a request went out; after the reply the same
			// call returns true.
			Ask(_scene, TEventArgs.IDs.Ret_Level_Page_Data, () => _held = Client.Req_Level_Page_Data(0));
			Assert.False(_held);
			Assert.True(Client.Req_Level_Page_Data(0));
			Assert.Equal(0, TLevel_Page_Datas.Instance.Get_Level_Page_Data(0).Get_Star(0));
			Update(_scene, 1, 2);
			Ask(_scene, TEventArgs.IDs.Ret_Title_Data, Client.Req_Title_Data);
			Assert.Equal(1, TLevel_Page_Datas.Instance.Get_Level_Page_Data(0).Level_Pass_CC);
			// The title data dropped page 0 after the new score, so it is fetched again with 2
			// stars.
			Ask(_scene, TEventArgs.IDs.Ret_Level_Page_Data, () => _held = Client.Req_Level_Page_Data(0));
			Assert.False(_held);
			Assert.Equal(2, TLevel_Page_Datas.Instance.Get_Level_Page_Data(0).Get_Star(0));
		}
	}

	[Fact]
	public void Free_hints_add_five_and_a_paid_item_is_refused()
	{
		using (var _scene = Game_Scene.Started()) {
			Assert.Equal("Free_Hints", Ask(_scene, TEventArgs.IDs.Ret_Buy_Item, () => _scene.Click("Hints_Button")).Get<string>("Item_Type"));
			// Adding five makes 8, so the user began with 3.
			Assert.Equal(8, TUsers.Instance.Hints);
			Assert.Equal("Free hints received.\nYou got 5 hints.", _scene.Text("Message_Text"));
			_scene.Until(() => _scene.Text("Hints_Button_Text") == "8", 300);
			using (Replies _replies = new Replies()) {
				Client.Req_Buy_Item("Remove_AD", 1000);
				// A paid item raises no reply; the log line from Buy_Item marks when the request
				// has been handled.
				_scene.Until(() => _scene.Output.Any(_l => _l.StartsWith("log: Buy_Item:")));
				Assert.Empty(_replies);
			}
			Assert.Equal(8, TUsers.Instance.Hints);
		}
	}

	[Fact]
	public void No_server_raises_Disconnect_and_OK_fades_out_and_quits()
	{
		// Nothing listens on port 1, so the login fails and Ret_Disconnect comes without any send.
		using (var _scene = new Game_Scene("http://127.0.0.1:1/")) {
			Ask(_scene, TEventArgs.IDs.Ret_Disconnect, () => { });
			Assert.False(TSend_Cmd.Is_Login());
			Assert.Equal("Game Server is not", _scene.Text("Title_Text"));
			Assert.Equal("currently running.", _scene.Text("Message_Text"));
			_scene.Click("OK_Button");
			Assert.True(Game_Scene.Shown("Fader_Image") && !Host.Quit_Requested);
			// The fader shows first and the quit follows within 40 frames.
			_scene.Until(() => Host.Quit_Requested, 40);
			Assert.Equal("quit", _scene.Output.Last());
		}
	}
}
