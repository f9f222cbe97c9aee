using System;
using System.Collections;
using UnityEngine;
using SimpleJson;

/// <summary>
/// Reaches the game's server: each request is a POST of a form to Server_Url + command, whose reply
/// is {"data": {...}} or {"error": "..."}.
/// </summary>
public class TClient : MonoBehaviour
{
	private static TClient FInstance = null;
	public string Server_Url = "http://127.0.0.1:5080/";

	public static TClient Instance {
		get
		{
			if (FInstance == null) {
				FInstance = FindObjectOfType<TClient>();
			}
			return FInstance;
		}
	}

	public void Req_Login()
	{
		WWWForm _form = new WWWForm();
		_form.AddField("Device_ID", THelper.Get_Device_ID());
		Send("Login", _form, (_data) =>
		{
			TUsers.Instance.Owner = new TUser() { Id = Convert.ToString(_data["Id"]), Hints = Convert.ToInt32(_data["Hints"]) };
			TEventArgs.Raise(TEventArgs.IDs.Ret_Login, _data);
		});
	}
	/// <summary>
	/// The reply's data goes to _on_data. An error reply is logged. On a failure (no server, or an
	/// error reply) _on_fail runs when given; without it, no server raises Ret_Disconnect.
	/// </summary>
	public void Send(string _cmd, WWWForm _form, Action<JsonObject> _on_data, Action _on_fail = null)
	{
		StartCoroutine(Post(_cmd, _form, _on_data, _on_fail));
	}
	private IEnumerator Post(string _cmd, WWWForm _form, Action<JsonObject> _on_data, Action _on_fail)
	{
		WWW _www = new WWW(Server_Url + _cmd, _form);
		yield return _www;

		if (_www.error != null) {
			Debug.Log(_cmd + ": " + _www.error);
			if (_on_fail != null) {
				_on_fail();
			} else {
				TEventArgs.Raise(TEventArgs.IDs.Ret_Disconnect, null);
			}
			yield break;
		}
		JsonObject _data = THelper.Decode_WWW_Data(_www.text) as JsonObject;
		if (_data == null) {
			Debug.Log(_cmd + ": " + _www.text);
			if (_on_fail != null) {
				_on_fail();
			}
			yield break;
		}
		_on_data(_data);
	}
}
