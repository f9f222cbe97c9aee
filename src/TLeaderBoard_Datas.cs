using System.Collections.Generic;

public class TLeaderBoard_User_Data
{
	// 0-based rank.
	public int Idx;
	public int Star;
	public string Id;
}
public class TLeaderBoard_Datas
{
	private static TLeaderBoard_Datas FInstance = null;
	public static TLeaderBoard_Datas Instance {
		get
		{
			if (FInstance == null) {
				FInstance = new TLeaderBoard_Datas();
			}
			return FInstance;
		}
	}
	// Null before the player's first star.
	public TLeaderBoard_User_Data Owner_LeaderBoard_User_Data = null;
	// The number of players.
	public int Total_CC = 0;
	// The top of the leaderboard, from Req_LeaderBoard_Data.
	public List<TLeaderBoard_User_Data> Users = new List<TLeaderBoard_User_Data>();
}
