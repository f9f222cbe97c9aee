/*
 * Shows a scrollable list of level rows on the canvas and serves as the EnhancedScroller delegate
 * for it. Awake looks up the child widgets and loads four cell view prefabs, and Start connects
 * the scroller and the global event. Show asks the title client for page data, fills the shared
 * FDatas list once and resets the scroll position. The scroller then calls the three handler
 * methods, which choose a size and a prefab by the runtime type of each FDatas entry. A
 * Ret_Level_Page_Data event hides the busy indicator and redraws the visible cells, and the close
 * button hands control back to TLevels_Window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class TLevels_Page_Window : MonoBehaviour, IEnhancedScrollerDelegate
{
    /// <summary>
    /// Found lazily under the canvas by name and never created here, unlike
    /// TLevels_Window.Instance, which falls back to a prefab.
    /// </summary>
    private static TLevels_Page_Window FInstance;
    public AudioClip Show_AudioClip;

    private Button Close_Button;
    private Text Close_Button_Text;
    private RectTransform FRectTransform;

    [HideInInspector]
    public EnhancedScroller scroller;
    private TLevel_Title_CellView FLevel_Title_CellView_Prefab;
    private TLevel_Datas_CellView FLevel_Datas_CellView_Prefab;
    private TLevel_Page_CellView FLevel_Page_CellView_Prefab;
    private TLevel_Memo_CellView FLevel_Memo_CellView_Prefab;

    //this list will serve as the datasource for the scroller
    private SmallList<object> FDatas = new SmallList<object>();

	private TBusy_Image Busy_Image;
    public static TLevels_Page_Window Instance
    {
        get
        {
            if (FInstance == null)
            {
                GameObject _canvas = THelper.Get_GameObject("Canvas", true);
                FInstance = THelper.GetChild_Component<TLevels_Page_Window>(_canvas, "Levels_Page_Window", false);
            }
            return FInstance;
    }
    }
    /// <summary>
    /// Returns false until something has filled FInstance and never searches the canvas, so an
    /// unvisited window reads as inactive.
    /// </summary>
    public static bool Is_Active
    {
        get
        {
            if (FInstance == null)
            {
                return false;
            }
            return FInstance.gameObject.activeSelf;
        }
    }

    /// <summary>
    /// Unlike Is_Active, this searches the canvas first, so a window that was never accessed can
    /// still be deactivated.
    /// </summary>
    public static void Off()
    {
        if (FInstance == null)
        {
            GameObject _canvas = THelper.Get_GameObject("Canvas", true);
            FInstance = THelper.GetChild_Component<TLevels_Page_Window>(_canvas, "Levels_Page_Window", false);
            if (FInstance == null)
            {
                return;
            }
        }
        FInstance.gameObject.SetActive(false);
    }

    public SmallList<object> Datas
    {
        get { return FDatas; }
    }

    void Awake()
    {
        Close_Button = THelper.GetChild_Component<Button>(this.gameObject, "Close_Button", true);
        Close_Button_Text = THelper.GetChild_Component<Text>(this.gameObject, "Close_Button_Text", true);
        // Closing swaps windows instead of only hiding this one, because the levels window is
        // shown again.
        Close_Button.onClick.AddListener(delegate
        {
			this.Hide();
			TLevels_Window.Instance.Show();
        });

        Busy_Image = THelper.GetChild_Component<TBusy_Image>(this.gameObject, "Busy_Image", true);
        
		FRectTransform = this.gameObject.GetComponent<RectTransform>();
		scroller = THelper.GetChild_Component<EnhancedScroller>(this.gameObject, "Scroller", true);
        // These prefabs are the templates GetCellView passes to the scroller for reuse; a missing
        // resource leaves its field null.
        FLevel_Title_CellView_Prefab = Resources.Load<TLevel_Title_CellView>("Window/Level_Title_CellView");
        FLevel_Datas_CellView_Prefab = Resources.Load<TLevel_Datas_CellView>("Window/Level_Datas_CellView");
        FLevel_Page_CellView_Prefab = Resources.Load<TLevel_Page_CellView>("Window/Level_Page_CellView");
        FLevel_Memo_CellView_Prefab = Resources.Load<TLevel_Memo_CellView>("Window/Level_Memo_CellView");
    }

    void Start()
    {
        //set the local data source for the scroller
        scroller.Delegate = this;

        //register this module for event processing
        TEventArgs.OnEventArgs += OnEventArgs;
    }

    void OnDestroy()
    {
        //unregister this module for event processing
        TEventArgs.OnEventArgs -= OnEventArgs;
    }

    void Update()
    {
    }
    /// <summary>
    /// Handles only Ret_Level_Page_Data, the reply to the request made in Show. It hides the busy
    /// indicator and redraws the visible cells so they pick up the new data without rebuilding
    /// FDatas.
    /// </summary>
    private void OnEventArgs(TEventArgs e)
    {
        switch (e.ID)
        {
            case TEventArgs.IDs.Ret_Level_Page_Data:
				this.Busy_Image.Hide();

				this.scroller.RefreshActiveCellViews ();
                break;
        }
    }
	public void Show(int _page)
	{
		RectTransform _rectTransform = this.gameObject.GetComponent<RectTransform>();
		_rectTransform.anchorMax = new Vector2(1, 1);
		_rectTransform.anchorMin = new Vector2(0, 0);
		// The negative top offset leaves a strip of AD_Height uncovered above the window, which
		// otherwise stretches over its parent.
		_rectTransform.offsetMax  = new Vector2(0, -THelper.AD_Height);
		_rectTransform.offsetMin  = new Vector2(0, 0);
		_rectTransform.SetAsLastSibling ();

		Close_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(4);	//"Close"

		// The busy indicator stays visible only when the request call returns false; OnEventArgs
		// hides it later when the reply event arrives.
		if (TTitle_Client.Instance.Req_Level_Page_Data (_page)) {
			this.Busy_Image.Hide ();
		} else {
			this.Busy_Image.Show ();
		}

		// Rows are built only once and do not depend on _page. i runs 0, 4, …, 996, giving 250
		// rows whose four indices cover 0 to 999: row 0 holds 0–3 and the last row holds 996–999.
		// Later calls only refresh the visible cells.
		if (this.FDatas.Count == 0) {
			for (int i = 0; i < 1000; i += 4) {
				this.FDatas.Add (new TLevel_Datas_CellView_Data ()
					{ Idx0 = i, Idx1 = i + 1, Idx2 = i + 2, Idx3 = i + 3
					});
			}
			// A full reload is needed after filling the list so the scroller queries the cell
			// count and sizes; 0f places the view at the start.
			this.scroller.ReloadData (0f);
		} else {
			this.scroller.RefreshActiveCellViews ();
		}
		// Every Show starts at the top of the list, even when the cells were only refreshed.
		scroller.ScrollPosition = 0;

		FRectTransform.anchorMax = new Vector2(1, 1);
		FRectTransform.anchorMin = new Vector2(0, 0);
		FRectTransform.offsetMax  = new Vector2(0, -THelper.AD_Height);
		FRectTransform.offsetMin  = new Vector2(0, 0);

		this.gameObject.SetActive(true);
        THelper.PlaySound(Show_AudioClip);
        this.gameObject.SetActive(true);
	}
	public void Hide()
	{
        this.gameObject.SetActive(false);
	}

    #region EnhancedScroller Handlers

	/// <summary>
	/// The count is the number of rows, not of level indices: 250 rows hold the 1000 indices.
	/// </summary>
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
        return FDatas.Count;
	}

    /// <summary>
    /// The size is chosen by the runtime type of the entry; any other type gets 168.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		if (FDatas[dataIndex] is TLevel_Title_CellView_Data) {
			return TLevel_Title_CellView.CellViewSize;
		}
		if (FDatas[dataIndex] is TLevel_Datas_CellView_Data) {
			return TLevel_Datas_CellView.CellViewSize;
		}
		if (FDatas[dataIndex] is TLevel_Page_CellView_Data) {
			return TLevel_Page_CellView.CellViewSize;
		}
		if (FDatas[dataIndex] is TLevel_Memo_CellView_Data) {
			return TLevel_Memo_CellView.CellViewSize;
		}

        return 168;
	}
    
    /// <summary>
    /// Each branch takes a reused or new view for the matching prefab from the scroller and binds
    /// the entry to it. The type checks follow the same order as GetCellViewSize, so size and view
    /// agree. An entry of any other type yields null.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		if (FDatas[dataIndex] is TLevel_Title_CellView_Data) {
			TLevel_Title_CellView_Data _data = FDatas [dataIndex] as TLevel_Title_CellView_Data;

			TLevel_Title_CellView _view = scroller.GetCellView (FLevel_Title_CellView_Prefab) as TLevel_Title_CellView;
			_view.SetData (_data);
			return _view;
		}
		if (FDatas[dataIndex] is TLevel_Datas_CellView_Data) {
			TLevel_Datas_CellView_Data _data = FDatas [dataIndex] as TLevel_Datas_CellView_Data;

			TLevel_Datas_CellView _view = scroller.GetCellView (FLevel_Datas_CellView_Prefab) as TLevel_Datas_CellView;
			_view.SetData (_data);
			return _view;
		}
		if (FDatas[dataIndex] is TLevel_Page_CellView_Data) {
			TLevel_Page_CellView_Data _data = FDatas [dataIndex] as TLevel_Page_CellView_Data;

			TLevel_Page_CellView _view = scroller.GetCellView (FLevel_Page_CellView_Prefab) as TLevel_Page_CellView;
			_view.SetData (_data);
			return _view;
		}
		if (FDatas[dataIndex] is TLevel_Memo_CellView_Data) {
			TLevel_Memo_CellView_Data _data = FDatas [dataIndex] as TLevel_Memo_CellView_Data;

			TLevel_Memo_CellView _view = scroller.GetCellView (FLevel_Memo_CellView_Prefab) as TLevel_Memo_CellView;
			_view.SetData (_data);
			return _view;
		}
		return null;
	}
    #endregion
}
