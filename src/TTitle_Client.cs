/*
 * Sends the title scene's requests through TClient, and each form carries the owner's Id. A
 * reply's fields are copied into TUsers, TLevel_Datas, TLevel_Page_Datas, TLeaderBoard_Datas or
 * TPlay_Sushi_Window before its event is raised. Req_Title_Data must run before the page requests:
 * it sets Total_CC, and until then Get_Level_Page_Data returns null for every page.
 */
using System;
using System.Collections;
using UnityEngine;
using SimpleJson;

/// <summary>
/// The title scene's requests. Each reply is stored in the data classes, then raised as its Ret_
/// event.
/// </summary>
public class TTitle_Client : MonoBehaviour
{
	private static TTitle_Client FInstance = null;

	public static TTitle_Client Instance {
		get
		{
			if (FInstance == null) {
				FInstance = FindObjectOfType<TTitle_Client>();
			}
			return FInstance;
		}
	}

	private WWWForm New_Form()
	{
		WWWForm _form = new WWWForm();
		// This reads Owner.Id, so it needs a logged-in owner (see TSend_Cmd.Is_Login).
		_form.AddField("Id", TUsers.Instance.Owner.Id);
		return _form;
	}
	private TLeaderBoard_User_Data New_User_Data(JsonObject _data, string _id)
	{
		return new TLeaderBoard_User_Data() { Idx = Convert.ToInt32(_data["Idx"]), Star = Convert.ToInt32(_data["Star"]), Id = _id };
	}

	public void Req_Title_Data()
	{
		TClient.Instance.Send("Title_Data", New_Form(), (_data) =>
		{
			TUsers.Instance.Owner.Hints = Convert.ToInt32(_data["Hints"]);
			TLevel_Datas.Instance.Total_CC = Convert.ToInt32(_data["Total_CC"]);

			TLevel_Datas.Instance.Memos.Clear();
			foreach (object _memo in (IList)_data["Memos"]) {
				TLevel_Datas.Instance.Memos.Add(Convert.ToString(_memo));
			}
			// The pages' held stars are dropped, so a page fetches fresh ones after a game.
			TLevel_Page_Datas.Instance.Clear();
			foreach (JsonObject _page in (IList)_data["Pages"]) {
				// Total_CC is set above before this loop because Get_Level_Page_Data uses it to
				// decide which pages exist. Each listed page gets only its pass count; its Stars
				// stay null until Req_Level_Page_Data.
				TLevel_Page_Datas.Instance.Get_Level_Page_Data(Convert.ToInt32(_page["Page"])).Level_Pass_CC = Convert.ToInt32(_page["Level_Pass_CC"]);
			}

			JsonObject _leaderboard = _data["LeaderBoard"] as JsonObject;
			// A LeaderBoard that is missing or not an object clears the owner's entry and leaves
			// the leaderboard's Total_CC as it was.
			if (_leaderboard == null) {
				TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data = null;
			} else {
				TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data = New_User_Data(_leaderboard, TUsers.Instance.Owner.Id);
				TLeaderBoard_Datas.Instance.Total_CC = Convert.ToInt32(_leaderboard["Total_CC"]);
			}
			TEventArgs.Raise(TEventArgs.IDs.Ret_Title_Data, _data);
		});
	}
	public void Req_Play_Game(int _level)
	{
		WWWForm _form = New_Form();
		_form.AddField("Level", _level);
		// Empty level data tells TTitle_Manger that the fetch failed.
		TClient.Instance.Send("Play_Game", _form, (_data) =>
		{
			TPlay_Sushi_Window.Instance.Level = Convert.ToInt32(_data["Level"]);
			TPlay_Sushi_Window.Instance.Level_Data = Convert.ToString(_data["Level_Data"]);
			TEventArgs.Raise(TEventArgs.IDs.Ret_Play_Game, _data);
		}, () =>
		{
			// On failure Level keeps its old value, and the same event is raised with null data.
			TPlay_Sushi_Window.Instance.Level_Data = string.Empty;
			TEventArgs.Raise(TEventArgs.IDs.Ret_Play_Game, null);
		});
	}
	public void Req_Update_LeaderBoard(int _level, int _star, float _play_time)
	{
		WWWForm _form = New_Form();
		_form.AddField("Level", _level);
		_form.AddField("Star", _star);
		// Invariant culture keeps the decimal point a dot, so 12.5 is sent as "12.5", not "12,5"
		// under a comma-decimal locale.
		_form.AddField("Play_Time", _play_time.ToString(System.Globalization.CultureInfo.InvariantCulture));
		TClient.Instance.Send("Update_LeaderBoard", _form, (_data) =>
		{
			TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data = New_User_Data(_data, TUsers.Instance.Owner.Id);
			TLeaderBoard_Datas.Instance.Total_CC = Convert.ToInt32(_data["Total_CC"]);
			TEventArgs.Raise(TEventArgs.IDs.Ret_Update_LeaderBoard, _data);
		});
	}
	// A refused item (any paid one) is only logged.
	public void Req_Buy_Item(string _item_type, int _price)
	{
		WWWForm _form = New_Form();
		_form.AddField("Item_Type", _item_type);
		_form.AddField("Price", _price);
		TClient.Instance.Send("Buy_Item", _form, (_data) =>
		{
			TUsers.Instance.Owner.Hints = Convert.ToInt32(_data["Hints"]);
			TEventArgs.Raise(TEventArgs.IDs.Ret_Buy_Item, _data);
		});
	}
	/// <summary>
	/// True when the page's levels are already held; then nothing is sent. Otherwise
	/// Ret_Level_Page_Data follows the reply.
	/// </summary>
	public bool Req_Level_Page_Data(int _page)
	{
		// Get_Level_Page_Data creates an empty entry on first use, so Stars stays null until the
		// reply arrives. Two calls made before that reply each send a request.
		if (TLevel_Page_Datas.Instance.Get_Level_Page_Data(_page).Stars != null) {
			return true;
		}
		WWWForm _form = New_Form();
		_form.AddField("Page", _page);
		TClient.Instance.Send("Level_Page_Data", _form, (_data) =>
		{
			// The reply's own Page, not _page, picks the entry, so the data lands on the page the
			// server names.
			TLevel_Page_Data _page_data = TLevel_Page_Datas.Instance.Get_Level_Page_Data(Convert.ToInt32(_data["Page"]));
			_page_data.Level_Pass_CC = Convert.ToInt32(_data["Level_Pass_CC"]);
			_page_data.Stars = Convert.ToString(_data["Stars"]);
			TEventArgs.Raise(TEventArgs.IDs.Ret_Level_Page_Data, _data);
		});
		return false;
	}
	public void Req_LeaderBoard_Data()
	{
		TClient.Instance.Send("LeaderBoard_Data", New_Form(), (_data) =>
		{
			TLeaderBoard_Datas.Instance.Total_CC = Convert.ToInt32(_data["Total_CC"]);
			// Users is rebuilt from the reply, in the order the reply lists them.
			TLeaderBoard_Datas.Instance.Users.Clear();
			foreach (JsonObject _user in (IList)_data["Users"]) {
				TLeaderBoard_Datas.Instance.Users.Add(New_User_Data(_user, Convert.ToString(_user["Id"])));
			}
			TEventArgs.Raise(TEventArgs.IDs.Ret_LeaderBoard_Data, _data);
		});
	}
}
