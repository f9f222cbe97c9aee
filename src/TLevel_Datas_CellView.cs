using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class TLevel_Datas_CellView_Data
{
	public int Idx0;
	public int Idx1;
	public int Idx2;
	public int Idx3;
}
/// <summary>
/// A row of four levels of the selected page. Each slot is a "Level_Button" with the level number
/// in its "Level_Button_Text", its stars in "Level_Star_Text" and a "Lock_Image" shown when the
/// level is locked.
/// </summary>
public class TLevel_Datas_CellView : EnhancedScrollerCellView
{
	public static float CellViewSize = 240;

	private Button[] FLevel_Button_ary;
	private Text[] FLevel_Text_ary = new Text[4];
	private Text[] FStar_Text_ary = new Text[4];
	private GameObject[] FLock_Image_ary = new GameObject[4];
	private int[] FLevel_ary = new int[4];

	private TLevel_Datas_CellView_Data FData;

	void Awake()
	{
		cellIdentifier = "TLevel_Datas_CellView";

		FLevel_Button_ary = transform.GetComponentsInChildren<Button>();
		for (int i = 0; i < 4; i++) {
			int _slot = i;
			GameObject _button = FLevel_Button_ary[i].gameObject;
			FLevel_Text_ary[i] = THelper.GetChild_Component<Text>(_button, "Level_Button_Text");
			FStar_Text_ary[i] = THelper.GetChild_Component<Text>(_button, "Level_Star_Text");
			FLock_Image_ary[i] = THelper.GetChild_GameObject(_button, "Lock_Image");
			FLevel_Button_ary[i].onClick.AddListener(() => OnClick_Level(_slot));
		}
	}

	/// <summary>
	/// A locked level is played only after TUnlocked_Level_Window's OK; its Cancel only closes.
	/// </summary>
	private void OnClick_Level(int _slot)
	{
		int _level = FLevel_ary[_slot];
		if (FLock_Image_ary[_slot].activeSelf) {
			TUnlocked_Level_Window.Instance.Show(() => { TTitle_Manger.Instance.OnClick_Locked_Level_Button(_level); });
		} else {
			TTitle_Manger.Instance.OnClick_Level_Button(_level);
		}
	}

	public void SetData(TLevel_Datas_CellView_Data _data)
	{
		FData = _data;

		RefreshCellView();
	}

	/// <summary>
	/// Slot idx (0-based in the page) is level page*1000 + idx + 1. It is hidden past the last
	/// level, and locked past the first level not passed (idx > Level_Pass_CC).
	/// </summary>
	public override void RefreshCellView()
	{
		int[] _idx_ary = { FData.Idx0, FData.Idx1, FData.Idx2, FData.Idx3 };
		TLevel_Page_Data _page_data = TLevel_Page_Datas.Instance.Get_Level_Page_Data(TLevels_Window.Select_Page);
		for (int i = 0; i < 4; i++) {
			int _star = _page_data.Get_Star(_idx_ary[i]);
			FLevel_ary[i] = TLevels_Window.Select_Page * 1000 + _idx_ary[i] + 1;
			FLevel_Button_ary[i].gameObject.SetActive(FLevel_ary[i] <= TLevel_Datas.Instance.Total_CC - 1);
			FLevel_Text_ary[i].text = string.Format("{0}", FLevel_ary[i]);
			FStar_Text_ary[i].text = new string('★', _star) + new string('☆', 3 - _star);
			FLock_Image_ary[i].SetActive(_idx_ary[i] > _page_data.Level_Pass_CC);
		}
	}
}
