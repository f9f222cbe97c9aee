/*
 * Runs the level-clear results panel. Show fills in the texts, resets three star animations and a
 * speed-line fade, asks the server to update the leaderboard, and pops the panel in. Update then
 * drives the timed effects frame by frame. The buttons stay disabled until the leaderboard reply
 * arrives through OnEventArgs; that reply fills the rank text and starts a 3-second countdown that
 * unlocks them. Each button runs the callback that Show stored, then Hide. Instance finds or
 * creates the single panel, and OnDestroy clears it so a later Instance call looks it up again.
 */
using UnityEngine;
using UnityEngine.UI;

//==============================================================================
public class TStar_Score_Window : MonoBehaviour {

	//========================================================================
	// Private 변수
	//========================================================================
    private static TStar_Score_Window FInstance = null;

    private RectTransform FSelf_RectTransform;

    private Button Back_Button;
    private Button Retry_Button;
    private Button Next_Button;

    private Text Back_Button_Text;
    private Text Retry_Button_Text;
    private Text Next_Button_Text;

    private Text Old_Stars_Text;
    private Text Rank_Image_Text;
    private Text Play_Time_Text;

    private Image SpeedLine_Image;

    /// <summary>
    /// Per-star animation state for indexes 0 to 2: Star_Delay_Time_ary is the wait before a star
    /// pops, and Star_Time_ary is what is left of its 0.5 s elastic scale. A star whose time
    /// reaches 0 counts as done in Update.
    /// </summary>
    private Image[] Star_Image_ary = new Image[3];
    private float[] Star_Time_ary = new float[3];
    private float[] Star_Delay_Time_ary = new float[3];

    public AudioClip Star_AudioClip = null;
    public AudioClip Winner_AudioClip = null;

    private System.Action FBack_callback;
    private System.Action FRetry_callback;
    private System.Action FNext_callback;

    /// <summary>
    /// True from Show until every visible star has finished; Update then starts the confetti and
    /// the waiting music once and clears it.
    /// </summary>
    private bool FDisp_Star_Flag;

    /// <summary>
    /// Speed-line fade: FColor_Time0 is the full duration and FColor_Time1 the time left, giving
    /// alpha 1 - left/full.
    /// </summary>
    private float FColor_Time0 = 1;
    private float FColor_Time1 = 1;

    /// <summary>
    /// Seconds until the buttons become clickable; 0 means no countdown is running.
    /// </summary>
    private float FButton_Delay_Time;

    /// <summary>
    /// FNew_Star is the target star total and FOld_Stars the shown total, which Update counts up by
    /// one per star pop until it meets the target.
    /// </summary>
    private int FNew_Star;
    private int FOld_Stars;

    private bool FUpdate_LeaderBoard_Flag;

    //========================================================================
    public static TStar_Score_Window Instance
    {
        get
        {
            // Looks first for an existing child named Star_Score_Window under Canvas. Only when
            // none exists is the prefab loaded from Resources and parented there with unit scale
            // and the same name, so the next lookup finds it.
            if (FInstance == null)
            {
                GameObject _Obj = THelper.Get_GameObject("Canvas", true);
                FInstance = THelper.GetChild_Component<TStar_Score_Window>(_Obj, "Star_Score_Window", false);
                if (FInstance == null)
                {
                    // Prefab을 통해서 읽는다.
                    TStar_Score_Window _Prefab = Resources.Load<TStar_Score_Window>("Window/Star_Score_Window");
                    FInstance = Instantiate(_Prefab);
                    FInstance.gameObject.transform.SetParent(_Obj.transform);
                    FInstance.gameObject.transform.localScale = Vector3.one;
                    FInstance.name = "Star_Score_Window";
                }
            }
            return FInstance;
        }
    }
    public static bool Is_Active
    {
        get
        {
            if (FInstance == null) return false;
            return FInstance.gameObject.activeSelf;
        }
    }
	/// <summary>
	/// Unlike Instance, this never creates the panel; if none exists under Canvas it just returns.
	/// </summary>
	public static void Off()
	{
        if (FInstance == null)
        {
            GameObject _Obj = THelper.Get_GameObject("Canvas", true);
            FInstance = THelper.GetChild_Component<TStar_Score_Window>(_Obj, "Star_Score_Window", false);
            if (FInstance == null)
            {
                return;
            }
        }
        FInstance.gameObject.SetActive(false);
    }

    //========================================================================
	// 초기화
	//========================================================================
    void Awake()
    {
        FSelf_RectTransform = GetComponent<RectTransform>();

        Back_Button = THelper.GetChild_Component<Button>(this.gameObject, "Back_Button", true);
        // Each button runs its stored callback, if any, before starting Hide, so the callback
        // still sees the panel active.
        Back_Button.onClick.AddListener(() =>
        {
            if (FBack_callback != null)
            {
                FBack_callback();
            }
            Hide();
        });
        Retry_Button = THelper.GetChild_Component<Button>(this.gameObject, "Retry_Button", true);
        Retry_Button.onClick.AddListener(() =>
        {
            if (FRetry_callback != null)
            {
                FRetry_callback();
            }
            Hide();
        });
        Next_Button = THelper.GetChild_Component<Button>(this.gameObject, "Next_Button", true);
        Next_Button.onClick.AddListener(() =>
        {
            if (FNext_callback != null)
            {
                FNext_callback();
            }
            Hide();
        });
        Back_Button_Text = THelper.GetChild_Component<Text>(this.gameObject, "Back_Button_Text", true);
        Retry_Button_Text = THelper.GetChild_Component<Text>(this.gameObject, "Retry_Button_Text", true);
        Next_Button_Text = THelper.GetChild_Component<Text>(this.gameObject, "Next_Button_Text", true);

        Star_Image_ary[0] = THelper.GetChild_Component<Image>(this.gameObject, "Star0", true);
        Star_Image_ary[1] = THelper.GetChild_Component<Image>(this.gameObject, "Star1", true);
        Star_Image_ary[2] = THelper.GetChild_Component<Image>(this.gameObject, "Star2", true);
        Old_Stars_Text = THelper.GetChild_Component<Text>(this.gameObject, "Old_Stars_Text", true);
        Rank_Image_Text = THelper.GetChild_Component<Text>(this.gameObject, "Rank_Image_Text", true);
        Play_Time_Text = THelper.GetChild_Component<Text>(this.gameObject, "Play_Time_Text", true);
        SpeedLine_Image = THelper.GetChild_Component<Image>(this.gameObject, "SpeedLine_Image", true);
    }
    /// <summary>
    /// Unsubscribes and clears the static reference so Instance looks the panel up again after this
    /// object is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        TEventArgs.OnEventArgs -= OnEventArgs;
        FInstance = null;
    }
    // Use this for initialization
    void Start()
    {
        // Paired with the removal in OnDestroy, so each live panel has one handler.
        TEventArgs.OnEventArgs += OnEventArgs;
    }

    //========================================================================
    // Event 처리
    //========================================================================
    private void OnEventArgs(TEventArgs e)
    {
        switch (e.ID)
        {
        case TEventArgs.IDs.Ret_Update_LeaderBoard:
            // The leaderboard reply replaces the provisional star target set in Show. Idx is
            // zero-based and becomes a rank by adding 1: Idx 4 shows as rank 5.
            FNew_Star = TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data.Star;
            Rank_Image_Text.text = string.Format(TText_Datas.Instance.Get_Menu_Text(35), TLeaderBoard_Datas.Instance.Total_CC,
                TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data.Idx + 1);     //"Total : {0}\nYour Rank : {1}"
            // Buttons unlock 3 seconds after the reply; until then they stay disabled.
            FButton_Delay_Time = 3;
            break;
        }
    }

    // Update is called once per frame
    void Update() {
        //------------
        if ( Input.GetKeyDown(KeyCode.Escape) && Next_Button.interactable) {
            // Escape acts as the Next button, but only once the buttons are unlocked; that frame
            // then skips all animations.
            Next_Button.onClick.Invoke();
            return;
        }

        //------------
        if (FDisp_Star_Flag)
        {
            float _t;
            bool _not_disp = true;
            for (int i = 0; i < 3; i++)
            {
                // A star is skipped when it is hidden (not earned) or already finished; if every
                // star is skipped, the display is over.
                if (!Star_Image_ary[i].gameObject.activeSelf) continue;
                if (Star_Time_ary[i] == 0) continue;
                _not_disp = false;
                // Delays from Show are 0.25, 0.75 and 1.25 s. On the frame a delay reaches 0, one
                // star sound plays and the shown total rises by one, but only while it is below
                // the target. With old 10, target 12 and three stars, the total goes 11, then 12,
                // and the third pop is silent.
                if (Star_Delay_Time_ary[i] > 0)
                {
                    Star_Delay_Time_ary[i] -= Time.deltaTime;
                    if (Star_Delay_Time_ary[i] < 0)
                    {
                        Star_Delay_Time_ary[i] = 0;
                    }
                    if (Star_Delay_Time_ary[i] == 0 && FOld_Stars < FNew_Star)
                    {
                        THelper.PlaySound(Star_AudioClip);
                        FOld_Stars++;
                        Old_Stars_Text.text = FOld_Stars.ToString();
                    }
                }
                else
                {
                    Star_Time_ary[i] -= Time.deltaTime;
                    if (Star_Time_ary[i] < 0)
                    {
                        Star_Time_ary[i] = 0;
                    }
                    // _t runs from 0 to 1 as the 0.5 s counts down (0.25 s left gives 0.5) and
                    // feeds the elastic ease that sets the star's scale.
                    _t = 1.0f - Star_Time_ary[i] / 0.5f;
                    Star_Image_ary[i].transform.localScale = Vector3.one * Mathfx.easeOutElastic(0f, 1f, _t);

                }

            }
            // Also true on the first frame when no star was earned, so the confetti starts at
            // once.
            if (_not_disp)
            {
                TFX_Camera.Instance.Display_Confetti_FX(true);
                FDisp_Star_Flag = false;

                THelper.PlayMusic("Bgm/Waiting", 2f, 2f, true);
            }
        }

        //--------------
        if ( FButton_Delay_Time > 0 ) {
            FButton_Delay_Time -= Time.deltaTime;
            if ( FButton_Delay_Time < 0 ) {
                FButton_Delay_Time = 0;
            }
            // Unlocks all three buttons and asks for an interstitial ad once, on the frame the
            // countdown hits 0.
            if ( FButton_Delay_Time == 0 ) {
                Back_Button.interactable = true;
                Retry_Button.interactable = true;
                Next_Button.interactable = true;
                THelper.Show_Admob_InterstitialAd(true, null);
            }
        }

        //--------------
        if (FColor_Time1 > 0) {
            FColor_Time1 -= Time.deltaTime;
            if ( FColor_Time1 < 0 ) {
                FColor_Time1 = 0;
            }

            // With FColor_Time0 = 1, after 0.25 s FColor_Time1 is 0.75 and alpha is 0.25; alpha
            // reaches 1 after one second.
            SpeedLine_Image.color = new Color(1, 1, 1, 1 - (FColor_Time1 / FColor_Time0));
        }
    }

    //========================================================================
	// [DISP] Star_Score_Window
	//========================================================================
    public void Show(int _level, int _star, float _play_time, int _old_stars, 
        System.Action _back_callback, System.Action _retry_callback, System.Action _next_callback)
    {
        FColor_Time1 = FColor_Time0 = 1;

        THelper.PlaySound(Winner_AudioClip);

        // Clearing the countdown and disabling the buttons here means only the later leaderboard
        // reply can unlock them.
        FButton_Delay_Time = 0;

        Back_Button.interactable = false;
        Retry_Button.interactable = false;
        Next_Button.interactable = false;

        // The waiting text stays until the server replies.
        Rank_Image_Text.text = TText_Datas.Instance.Get_Menu_Text(36);
        // Provisional target until the server replies: the cached leaderboard star count if there
        // is one, else this level's stars.
        if (TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data != null)
        {
            FNew_Star = TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data.Star;
        }
        else
        {
            FNew_Star = _star;
        }

        FOld_Stars = _old_stars;
        // The reply comes back later as Ret_Update_LeaderBoard in OnEventArgs.
        TTitle_Client.Instance.Req_Update_LeaderBoard(_level, _star, _play_time);        // wait

        Play_Time_Text.text = TPlay_Sushi_Window.Instance.Print_Timer(_play_time, 40, false);       //40sec
        Old_Stars_Text.text = FOld_Stars.ToString();
        for ( int i = 0; i < 3; i++ ) {
            // Star i shows only if _star > i, so _star 2 shows Star0 and Star1; all start at zero
            // scale for the pop.
            Star_Image_ary[i].gameObject.SetActive(_star > i);
            Star_Image_ary[i].gameObject.transform.localScale = Vector3.zero;
            Star_Delay_Time_ary[i] = (i * 0.5f) + 0.25f;
            Star_Time_ary[i] = 0.5f;
        }

        // Update
        FDisp_Star_Flag = true;

        FBack_callback = _back_callback;
        FRetry_callback = _retry_callback;
        FNext_callback = _next_callback;

        // Stretches the panel to fill its parent with no margins.
        FSelf_RectTransform.anchorMax = new Vector2(1, 1);
        FSelf_RectTransform.anchorMin = new Vector2(0, 0);
        FSelf_RectTransform.offsetMax = new Vector2(0, 0);
        FSelf_RectTransform.offsetMin = new Vector2(0, 0);

        SpeedLine_Image.color = new Color(1, 1, 1, 0);

        Back_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(32);
        Retry_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(33);
        Next_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(34);

        // 창 띄우기
        if (! this.gameObject.activeSelf)
        {
            // The intro runs only when the panel was hidden: alpha snaps to 0 then fades to 1, and
            // scale drops from 2 to 1 elastically, both over 0.5 s. A Show on a visible panel only
            // refreshes its contents.
            LeanTween.alpha(FSelf_RectTransform, 0, 0);
            LeanTween.alpha(FSelf_RectTransform, 1, 0.5f);

            this.gameObject.transform.localScale = Vector3.one * 2;
            LeanTween.scale(FSelf_RectTransform, Vector3.one * 1, 0.5f).setEaseOutElastic();

            this.gameObject.SetActive(true);
        }

        // Moves the panel last among its siblings so it draws above the other canvas windows.
        FSelf_RectTransform.SetAsLastSibling();

    }
    public void Hide()
    {
        // Hiding an already hidden panel does nothing, so the button handlers can call this
        // freely.
        if (! this.gameObject.activeSelf)
        {
            return;
        }

        TFX_Camera.Instance.Display_Confetti_FX(false);

        // The panel is deactivated only when the 0.25 s fade ends, while it grows to double scale.
        LeanTween.alpha(FSelf_RectTransform, 0, 0.25f).setOnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
        LeanTween.scale(FSelf_RectTransform, Vector3.one * 2, 0.25f);
    }
}
