/*
 * Shows one page button. It displays a label with the range of numbers that page covers, plus a
 * fill bar and percentage from the page's data. When the page has no data, it shows an empty,
 * disabled look instead. SetData stores the page number and calls Update_Data, which looks the
 * page up in TLevel_Page_Datas. Clicking the button passes the page number to TLevels_Window.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class TLevel_Page_Group : MonoBehaviour
{    
    private Text     Level_Label_Text;
    private Image    Level_Bar_Image;
    private Image    Level_Bar_Image0;
    private Text     Level_Bar_Text;
    private Button   FSelf_Button;
	public AudioClip Click_AudioClip;
    private Image    Empty_Image0;
    private Image    Empty_Image1;
    public Sprite    Empty_Sprite;
    /// <summary>
    /// This is the button's sprite state as captured in Awake, kept so Update_Data can restore it
    /// after an empty page replaced the sprites.
    /// </summary>
    private SpriteState FSprite_State;


    private int FPage;

    void Awake() 
    {
        Level_Label_Text    = THelper.GetChild_Component<Text>(gameObject,"Level_Label_Text");       
        Level_Bar_Image0    = THelper.GetChild_Component<Image>(gameObject,"Level_Bar_Image0");
        Level_Bar_Image     = THelper.GetChild_Component<Image>(gameObject,"Level_Bar_Image");
        Level_Bar_Text      = THelper.GetChild_Component<Text>(gameObject,"Level_Bar_Text");        
        Empty_Image0        = THelper.GetChild_Component<Image>(gameObject,"Empty_Image0");
        Empty_Image1        = THelper.GetChild_Component<Image>(gameObject,"Empty_Image1");

        FSelf_Button = GetComponent<Button>();
        FSprite_State = FSelf_Button.spriteState;
        // FPage is read at click time, so the click follows the latest SetData.
        FSelf_Button.onClick.AddListener(() => { 
            THelper.PlaySound(Click_AudioClip);
            TLevels_Window.Instance.OnClick_Page(FPage);
        });
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Update_Data() {

        TLevel_Page_Data _data = TLevel_Page_Datas.Instance.Get_Level_Page_Data(FPage);
        if (_data == null) {
            Level_Bar_Image0.gameObject.SetActive(false);
            Level_Label_Text.gameObject.SetActive(false);
            Level_Bar_Image.gameObject.SetActive(false);
            Level_Bar_Text.gameObject.SetActive(false);
            Empty_Image0.gameObject.SetActive(true);
            Empty_Image1.gameObject.SetActive(true);

            // The sprite state is edited on a local copy and then assigned back as a whole.
            var _sprite_state = FSelf_Button.spriteState;
            _sprite_state.highlightedSprite = Empty_Sprite;
            _sprite_state.pressedSprite     = Empty_Sprite;
            _sprite_state.disabledSprite    = Empty_Sprite;
            FSelf_Button.spriteState        = _sprite_state;

            // An empty page cannot be clicked, so OnClick_Page never receives its number.
            FSelf_Button.interactable       = false;

            return;
        }

        Level_Bar_Image0.gameObject.SetActive(true);
        Level_Label_Text.gameObject.SetActive(true);
        Level_Bar_Image.gameObject.SetActive(true);
        Level_Bar_Text.gameObject.SetActive(true);
        Empty_Image0.gameObject.SetActive(false);
        Empty_Image1.gameObject.SetActive(false);
        // A recycled group that showed an empty page gets its own button sprites back.
        FSelf_Button.spriteState = FSprite_State;

        // Level_Pass_CC is taken out of 1000 per page, so 250 gives 0.25.
        float _pass_level = _data.Level_Pass_CC / 1000f;

        // Page 2 gives "2001 ~ 3000". The upper end is capped at Total_CC - 1, so with Total_CC
        // 2501 it reads "2001 ~ 2500".
        Level_Label_Text.text       = string.Format("{0} ~ {1}", FPage*1000+1, Mathf.Min(TLevel_Datas.Instance.Total_CC - 1, FPage*1000+1000));
        Level_Bar_Image.fillAmount  = _pass_level;
        // The 0.##% format multiplies by 100, so 0.25 shows as 25% and 0.2567 as 25.67%.
        Level_Bar_Text.text         = string.Format("{0:0.##%}", _pass_level);

        FSelf_Button.interactable = true;
    }


    public void SetData(int _page)
    {
        FPage = _page;

        Update_Data();
    }
}
