using System.Collections.Generic;

/// <summary>
/// Page p holds levels p*1000+1 to p*1000+1000. Stars are null until the page's levels are fetched.
/// </summary>
public class TLevel_Page_Data
{
	public int Level_Pass_CC;
	public string Stars = null;

	// Stars (0..3) of level Page*1000 + _idx + 1; 0 while the page's levels are not held.
	public int Get_Star(int _idx)
	{
		if (Stars == null || _idx >= Stars.Length) {
			return 0;
		}
		return Stars[_idx] - '0';
	}
}
public class TLevel_Page_Datas
{
	private static TLevel_Page_Datas FInstance = null;
	public static TLevel_Page_Datas Instance {
		get
		{
			if (FInstance == null) {
				FInstance = new TLevel_Page_Datas();
			}
			return FInstance;
		}
	}
	private Dictionary<int, TLevel_Page_Data> FPages = new Dictionary<int, TLevel_Page_Data>();

	// Drops every page, with the stars held.
	public void Clear()
	{
		FPages.Clear();
	}
	// Null for a page past the last level.
	public TLevel_Page_Data Get_Level_Page_Data(int _page)
	{
		if (_page * 1000 + 1 > TLevel_Datas.Instance.Total_CC - 1) {
			return null;
		}
		TLevel_Page_Data _data;
		if (!FPages.TryGetValue(_page, out _data)) {
			_data = new TLevel_Page_Data();
			FPages[_page] = _data;
		}
		return _data;
	}
}
