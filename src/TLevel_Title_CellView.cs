/*
 * Shows a title row with the total count from TLevel_Datas and a play button. The button's sprite,
 * label and flashing depend on whether TTitle_Manger reports a saved game. Clicking the row itself
 * makes its data TLevels_Page's selection, and Update_Background dims the row's own image when it
 * is not selected. SetData fades the row in from black over 0.25 s, driven by Update and
 * FaderColor, while RefreshCellView rebuilds the contents without a fade. The cell listens to
 * TEventArgs.OnEventArgs between Start and OnDestroy.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
public class TLevel_Title_CellView_Data
{
}
public class TLevel_Title_CellView : EnhancedScrollerCellView
{
    public static float CellViewSize = 480;

    private float FFader_Time;
    private Image FSelf_Image;
    private Button FSelf_Button;
    private Color FDefault_Color;
    private Text[] FText_ary;
    private Color[] FText_Color_ary;
    private Image[] FImage_ary;
    private Color[] FImage_Color_ary;

    public Sprite[] Play_Sprite_ary;
    private Button Play_Game_Button;
    private Image  Play_Game_Image;
    private Text   Play_Game_Button_Text;
    private Text   Total_Level_Image_Text;

    private bool FSave_Game;


    private TLevel_Title_CellView_Data FData;

    void Awake()
    {
        cellIdentifier = "TLevel_Title_CellView";

        FSelf_Button = GetComponent<Button>();
        // The selection is the FData reference itself, which Is_Selected later compares against.
        FSelf_Button.onClick.AddListener(() => { TLevels_Page.Select_Data = FData; });

        FSelf_Image = GetComponent<Image>();
        // FDefault_Color is the color FaderColor fades the row's own image back to.
        // Update_Background replaces it with the selected or unselected tint.
        FDefault_Color = FSelf_Image.color;

        FText_ary = transform.GetComponentsInChildren<Text>();
        FText_Color_ary = new Color[FText_ary.Length];
        for (int i = 0; i < FText_Color_ary.Length; i++) FText_Color_ary[i] = FText_ary[i].color;

        // GetComponentsInChildren includes the root's own Image. The loop in FaderColor lerps it
        // too, but the line after the loop overwrites it using FDefault_Color, so the selection
        // tint wins.
        FImage_ary = transform.GetComponentsInChildren<Image>();
        FImage_Color_ary = new Color[FImage_ary.Length];
        for (int i = 0; i < FImage_Color_ary.Length; i++) FImage_Color_ary[i] = FImage_ary[i].color;

        Play_Game_Button = THelper.GetChild_Component<Button>(gameObject,"Play_Game_Button");
        Play_Game_Button.onClick.AddListener(() => {
            TTitle_Manger.Instance.OnClick_Play_Button();
        });
        Play_Game_Image         = THelper.GetChild_Component<Image>(gameObject,"Play_Game_Image");
        Play_Game_Button_Text   = THelper.GetChild_Component<Text>(gameObject,"Play_Game_Button_Text");
        Total_Level_Image_Text  = THelper.GetChild_Component<Text>(gameObject,"Total_Level_Image_Text");


    }
    void Start()
    {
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
            if (FFader_Time < 0)  FFader_Time = 0;
            FaderColor(FFader_Time);
        }
    }

    private bool Is_Selected()
    {
        return (TLevels_Page.Select_Data == FData);
    }
    public void Update_Background()
    {    
        // Color.white * 0.75f scales alpha as well, so an unselected row turns both grey and 75%
        // opaque.
        FDefault_Color = Is_Selected() ? Color.white : Color.white*0.75f;
        FSelf_Image.color = FDefault_Color;
    }

    private void FaderColor(float _t) {

        // 0.25 s left gives weight 1 (black), 0.125 s gives 0.5, and 0 restores the cached colors.
        _t /= 0.25f;

        for (int i = 0; i < FText_ary.Length; i++)  FText_ary[i].color  = Color.Lerp(FText_Color_ary[i], Color.black, _t);
        for (int i = 0; i < FImage_ary.Length; i++) FImage_ary[i].color = Color.Lerp(FImage_Color_ary[i], Color.black, _t);
        FSelf_Image.color = Color.Lerp(FDefault_Color, Color.black, _t);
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
        // The save check is re-read on every update, so the button reflects a save made or cleared
        // since the last refresh.
        FSave_Game = TTitle_Manger.Instance.Is_Have_SaveGame();        
        // Shows Total_CC - 1, the same upper bound the page labels cap at.
        Total_Level_Image_Text.text = string.Format("{0}",TLevel_Datas.Instance.Total_CC - 1);

        if (FSave_Game) {
            // A saved game uses sprite index 1 and flashing on, otherwise index 0 with flashing
            // off, so Play_Sprite_ary needs at least two entries.
            Play_Game_Image.GetComponent<TFlash_Image>().Show(true);

            Play_Game_Button_Text.GetComponent<TFlash_Text>().Show(true);            
            Play_Game_Image.sprite  = Play_Sprite_ary[1];
            Play_Game_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(TText_Datas.MENUTEXT.OldLevelPlay);
        } else {
            Play_Game_Image.sprite  = Play_Sprite_ary[0];
            Play_Game_Image.GetComponent<TFlash_Image>().Show(false);
            Play_Game_Button_Text.GetComponent<TFlash_Text>().Show(false);
            Play_Game_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(TText_Datas.MENUTEXT.LevelPlay);
        }

        if (_fader_flag) {
            // The row starts fully black this frame, and Update then fades it back over 0.25 s.
            FFader_Time = 0.25f;
            FaderColor(FFader_Time);
        }
    }
    public void SetData(TLevel_Title_CellView_Data _data)
    {
        FData = _data;

        Update_Data(true);
    }


    public override void RefreshCellView()
    {
        Debug.Log("RefreshCellView!!!");
        Update_Data();
    }
}
