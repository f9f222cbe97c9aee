/*
 * Shows one row of an EnhancedScroller list holding two page buttons, each a TLevel_Page_Group
 * given a page number from the row's data. Awake finds both groups and caches the child Text,
 * Image, Outline and Shadow components with their starting colors. SetData stores the data, pushes
 * both page numbers into the groups and fades the row in from black over 0.25 s through Update and
 * FaderColor. RefreshCellView pushes the numbers again without a fade. The cell listens to the
 * static TEventArgs.OnEventArgs between Start and OnDestroy.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
public class TLevel_Page_CellView_Data
{
    public int Page0;
    public int Page1;
}
public class TLevel_Page_CellView : EnhancedScrollerCellView
{
    public static int Select_Page;
    public static float CellViewSize = 168;

    private float FFader_Time;
    private Text[] FText_ary;
    private Color[] FText_Color_ary;
    private Image[] FImage_ary;
    private Color[] FImage_Color_ary;
    private Outline[] FOutline_ary;
    private Color[] FOutline_Color_ary;
    private Shadow[] FShadow_ary;
    private Color[] FShadow_Color_ary;
    
    private TLevel_Page_Group    Page_Data_Group0;
    private TLevel_Page_Group    Page_Data_Group1;    

    private TLevel_Page_CellView_Data FData;

    void Awake()
    {
        cellIdentifier = "TLevel_Datas_CellView";

        Page_Data_Group0    = THelper.GetChild_Component<TLevel_Page_Group>(gameObject, "Page_Data_Group0");
        Page_Data_Group1    = THelper.GetChild_Component<TLevel_Page_Group>(gameObject, "Page_Data_Group1");

        // GetComponentsInChildren also collects the components inside both page groups, so the
        // fade darkens the page buttons too. Children that are inactive at Awake are skipped,
        // since includeInactive is left false, and so they never fade.
        FText_ary       = transform.GetComponentsInChildren<Text>();
        FText_Color_ary = new Color[FText_ary.Length];
        for (int i = 0; i < FText_Color_ary.Length; i++) FText_Color_ary[i] = FText_ary[i].color;

        FImage_ary       = transform.GetComponentsInChildren<Image>();
        FImage_Color_ary = new Color[FImage_ary.Length];
        for (int i = 0; i < FImage_Color_ary.Length; i++) FImage_Color_ary[i] = FImage_ary[i].color;

        FOutline_ary       = transform.GetComponentsInChildren<Outline>();
        FOutline_Color_ary = new Color[FOutline_ary.Length];
        for (int i = 0; i < FOutline_Color_ary.Length; i++) FOutline_Color_ary[i] = FOutline_ary[i].effectColor;

        FShadow_ary       = transform.GetComponentsInChildren<Shadow>();
        FShadow_Color_ary = new Color[FShadow_ary.Length];
        for (int i = 0; i < FShadow_Color_ary.Length; i++) FShadow_Color_ary[i] = FShadow_ary[i].effectColor;
    }
    void Start()
    {
        // Subscribing here and removing in OnDestroy keeps the pair balanced, so a destroyed cell
        // is no longer invoked by the static event.
        TEventArgs.OnEventArgs += OnEventArgs;
    }
    void OnDestroy()
    {
        TEventArgs.OnEventArgs -= OnEventArgs;
    }
    void Update()
    {
        if (FFader_Time > 0) {
            FFader_Time -= Time.deltaTime;            
            // The clamp makes the final call use exactly 0, so colors end at their cached
            // originals.
            if (FFader_Time < 0)  FFader_Time = 0;
            FaderColor(FFader_Time);
        }
    }

    private bool Is_Selected()
    {
        // This is a reference comparison, true only when the page's selection is this exact data
        // object.
        return (TLevels_Page.Select_Data == FData);
    }
    public void Update_Background()
    {    
    }

    private void FaderColor(float _t) {

        // 0.25 s left gives weight 1 (black), 0.1 s gives 0.4, and 0 restores each cached color.
        _t /= 0.25f;

        for (int i = 0; i < FText_ary.Length; i++)    FText_ary[i].color    = Color.Lerp(FText_Color_ary[i], Color.black, _t);
        for (int i = 0; i < FImage_ary.Length; i++)   FImage_ary[i].color   = Color.Lerp(FImage_Color_ary[i], Color.black, _t);
        for (int i = 0; i < FOutline_ary.Length; i++) FOutline_ary[i].effectColor = Color.Lerp(FOutline_Color_ary[i], Color.black, _t);
        for (int i = 0; i < FShadow_ary.Length; i++)  FShadow_ary[i].effectColor  = Color.Lerp(FShadow_Color_ary[i], Color.black, _t);
    }
    private void OnEventArgs(TEventArgs e)
    {
        switch(e.ID) 
        {
            case TEventArgs.IDs.Ret_LeaderBoard_Data: {
            } break;
        }
    }

    public void Update_Data(bool _fader_flag = false)
    {        
        // Each group looks up its own page data, so a page number with no data shows as an empty,
        // disabled button.
        Page_Data_Group0.SetData(FData.Page0);
        Page_Data_Group1.SetData(FData.Page1);

        if (_fader_flag) {
            FFader_Time = 0.25f;
            FaderColor(FFader_Time);
        }
    }
    public void SetData(TLevel_Page_CellView_Data _data)
    {
        FData = _data;

        Update_Data(true);
    }


    public override void RefreshCellView()
    {
        Update_Data();
    }
}
