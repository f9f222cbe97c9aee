/*
 * Shows one memo as a row of an EnhancedScroller list and opens the memo window with that memo
 * when the row is clicked. Awake caches the child Text, Image, Outline and Shadow components
 * together with their starting colors. SetData stores the row's data, writes the text and fades
 * the row in from black over 0.25 s, counted down each frame in Update. RefreshCellView only
 * rewrites the text.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
public class TLevel_Memo_CellView : EnhancedScrollerCellView
{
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
	
	public AudioClip Click_AudioClip;
    private Button   Level_Memo_Group;
    private Text     Level_Memo_Text;

    private TLevel_Memo_CellView_Data FData;

    void Awake()
    {
        cellIdentifier = "TLevel_Memo_CellView";

        // Each color array runs parallel to its component array so FaderColor can lerp every
        // component back to its own color. Any color set on these components after Awake is
        // overwritten whenever a fade runs.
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

        Level_Memo_Group    = THelper.GetChild_Component<Button>(gameObject, "Level_Memo_Group");
        // FData is read at click time, so a recycled cell opens the memo it currently holds. The
        // close callback only hides the window.
        Level_Memo_Group.onClick.AddListener(() => { 

            THelper.PlaySound(Click_AudioClip);

            TMemo_Window.Instance.Show(FData.Memo,TText_Datas.Instance.Get_Menu_Text(TText_Datas.MENUTEXT.Exit),
                        () => { 

                        TMemo_Window.Instance.Hide(); 

                        });

        });
        Level_Memo_Text     = THelper.GetChild_Component<Text>(gameObject,"Level_Memo_Text");
    }
    void Start()
    {
    }
    void OnDestroy()
    {
    }
    void Update()
    {
        if (FFader_Time > 0) {
            FFader_Time -= Time.deltaTime;            
            // Clamping to 0 makes the last step call FaderColor with exactly 0, which restores the
            // original colors rather than leaving them slightly dark.
            if (FFader_Time < 0)  FFader_Time = 0;
            FaderColor(FFader_Time);
        }
    }

    private void FaderColor(float _t) {

        // Turns remaining time into a weight toward black: 0.25 s left gives 1 (black), 0.125 s
        // gives 0.5, and 0 gives the original color. Color.Lerp clamps weights to 0..1.
        _t /= 0.25f;

        for (int i = 0; i < FText_ary.Length; i++)    FText_ary[i].color    = Color.Lerp(FText_Color_ary[i], Color.black, _t);
        for (int i = 0; i < FImage_ary.Length; i++)   FImage_ary[i].color   = Color.Lerp(FImage_Color_ary[i], Color.black, _t);
        for (int i = 0; i < FOutline_ary.Length; i++) FOutline_ary[i].effectColor = Color.Lerp(FOutline_Color_ary[i], Color.black, _t);
        for (int i = 0; i < FShadow_ary.Length; i++)  FShadow_ary[i].effectColor  = Color.Lerp(FShadow_Color_ary[i], Color.black, _t);
    }

    

    public void Update_Data(bool _fader_flag = false)
    {        
        Level_Memo_Text.text = FData.Memo;

        if (_fader_flag) {
            // Painting the row fully black at once keeps it from showing its final colors for a
            // frame before Update begins the fade.
            FFader_Time = 0.25f;
            FaderColor(FFader_Time);
        }
    }
    public void SetData(TLevel_Memo_CellView_Data _data)
    {
        FData = _data;

        Update_Data(true);
    }


    public override void RefreshCellView()
    {
        Update_Data();
    }
}
