using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class TLevel_Memo_CellView_Data
{
	public string Memo;
}
/// <summary>
/// The list of the levels window: the title cell, the page cells two pages a row, then a cell for
/// each of the server's notices.
/// </summary>
public class TLevels_Page : MonoBehaviour, IEnhancedScrollerDelegate
{
	private static object FSelect_Data;

	private EnhancedScroller FScroller;
	private TLevel_Title_CellView FLevel_Title_CellView_Prefab;
	private TLevel_Page_CellView FLevel_Page_CellView_Prefab;
	private TLevel_Memo_CellView FLevel_Memo_CellView_Prefab;
	private TLevel_Title_CellView FLevel_Title_CellView;

	private SmallList<object> FDatas = new SmallList<object>();

	/// <summary>
	/// The selected row's data. Setting it redraws the cells so their backgrounds follow it.
	/// </summary>
	public static object Select_Data
	{
		get { return FSelect_Data; }
		set
		{
			FSelect_Data = value;
			TLevels_Window.Instance.RefreshActiveCellViews();
		}
	}

	void Awake()
	{
		FScroller = THelper.GetChild_Component<EnhancedScroller>(gameObject, "Scroller", true);
		FLevel_Title_CellView_Prefab = Resources.Load<TLevel_Title_CellView>("Window/Level_Title_CellView");
		FLevel_Page_CellView_Prefab = Resources.Load<TLevel_Page_CellView>("Window/Level_Page_CellView");
		FLevel_Memo_CellView_Prefab = Resources.Load<TLevel_Memo_CellView>("Window/Level_Memo_CellView");
		// Set here, not in Start: the window shows the list before its first frame.
		FScroller.Delegate = this;
	}

	public void Show()
	{
		FDatas.Clear();
		FDatas.Add(new TLevel_Title_CellView_Data());
		// Total_CC counts the levels plus one; a page holds 1000 levels.
		int _pages = (TLevel_Datas.Instance.Total_CC - 1 + 999) / 1000;
		for (int i = 0; i < _pages; i += 2) {
			FDatas.Add(new TLevel_Page_CellView_Data() { Page0 = i, Page1 = i + 1 });
		}
		foreach (string _memo in TLevel_Datas.Instance.Memos) {
			FDatas.Add(new TLevel_Memo_CellView_Data() { Memo = _memo });
		}
		FScroller.ReloadData(0f);
	}

	public void RefreshActiveCellViews()
	{
		FScroller.RefreshActiveCellViews();
		if (FLevel_Title_CellView != null) {
			FLevel_Title_CellView.Update_Background();
		}
	}

	#region EnhancedScroller Handlers

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return FDatas.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		if (FDatas[dataIndex] is TLevel_Title_CellView_Data) {
			return TLevel_Title_CellView.CellViewSize;
		}
		if (FDatas[dataIndex] is TLevel_Page_CellView_Data) {
			return TLevel_Page_CellView.CellViewSize;
		}
		return TLevel_Memo_CellView.CellViewSize;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		if (FDatas[dataIndex] is TLevel_Title_CellView_Data) {
			FLevel_Title_CellView = scroller.GetCellView(FLevel_Title_CellView_Prefab) as TLevel_Title_CellView;
			FLevel_Title_CellView.SetData(FDatas[dataIndex] as TLevel_Title_CellView_Data);
			FLevel_Title_CellView.Update_Background();
			return FLevel_Title_CellView;
		}
		if (FDatas[dataIndex] is TLevel_Page_CellView_Data) {
			TLevel_Page_CellView _view = scroller.GetCellView(FLevel_Page_CellView_Prefab) as TLevel_Page_CellView;
			_view.SetData(FDatas[dataIndex] as TLevel_Page_CellView_Data);
			return _view;
		}
		TLevel_Memo_CellView _memo_view = scroller.GetCellView(FLevel_Memo_CellView_Prefab) as TLevel_Memo_CellView;
		_memo_view.SetData(FDatas[dataIndex] as TLevel_Memo_CellView_Data);
		return _memo_view;
	}
	#endregion
}
