using UnityEngine;

public static partial class Title_Scene
{
	// The client objects that TClient.Instance and TTitle_Client.Instance find.
	static partial void Build_Clients(string _server_url)
	{
		Make(null, "Client", typeof(TClient)).GetComponent<TClient>().Server_Url = _server_url;
		Make(null, "Title_Client", typeof(TTitle_Client));
	}
}
