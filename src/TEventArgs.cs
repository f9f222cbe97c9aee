using System;
using SimpleJson;

/// <summary>
/// A server reply, handed to every listener of OnEventArgs. Get reads a field of the reply's data.
/// </summary>
public class TEventArgs
{
	public enum IDs {
		Ret_Login,
		Ret_Disconnect,
		Ret_Title_Data,
		Ret_Level_Page_Data,
		Ret_Play_Game,
		Ret_Update_LeaderBoard,
		Ret_LeaderBoard_Data,
		Ret_Buy_Item,
	}
	public delegate void OnEventArgsHandler(TEventArgs e);
	public static event OnEventArgsHandler OnEventArgs;

	public IDs ID { get; private set; }
	private JsonObject FData;

	// JSON numbers come back as long or double, so the value is converted to the asked type.
	public T Get<T>(string _key)
	{
		return (T)Convert.ChangeType(FData[_key], typeof(T));
	}
	public static void Raise(IDs _id, JsonObject _data)
	{
		if (OnEventArgs != null) {
			OnEventArgs(new TEventArgs() { ID = _id, FData = _data });
		}
	}
}
