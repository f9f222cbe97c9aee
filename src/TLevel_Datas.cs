using System.Collections.Generic;

public class TLevel_Datas
{
	private static TLevel_Datas FInstance = null;
	public static TLevel_Datas Instance {
		get
		{
			if (FInstance == null) {
				FInstance = new TLevel_Datas();
			}
			return FInstance;
		}
	}
	// The number of levels plus one.
	public int Total_CC = 0;
	// The server's notices.
	public List<string> Memos = new List<string>();
}
