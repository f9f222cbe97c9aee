/*
 * Runs the main level-selection window, a singleton found under the canvas or instantiated from a
 * resource prefab. Awake connects its buttons to dialogs, fades and other windows. Show lays the
 * window out below the AD_Height strip, shows the embedded TLevels_Page and refreshes the texts.
 * Update repeats that layout whenever AD_Height changes and turns Escape into the exit dialog.
 * Choosing a page goes through OnClick_Page, which stores the choice in Select_Page and hands over
 * to TLevels_Page_Window, whose close button shows this window again.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;

public class TLevels_Window : MonoBehaviour
{
	/// <summary>
	/// Instance falls back to instantiating the prefab, so unlike the other windows it does not
	/// depend on a scene child existing.
	/// </summary>
	private static TLevels_Window FInstance;

	// useful objects
	private TLevels_Page FLevels_Page;
	private Button Exit_Button;
	[HideInInspector]
	public Button Hints_Button;
	[HideInInspector]
	public Text Hints_Button_Text;
	private Button Mivotec_Button;
	private Button ExcageAccount_Button;
	private Button Rank_Button;
	private Button Rate_Button;
	private Button Options_Button;
	private Image Rank_Image;
	private Text Rank_Image_Text;

	private TFlash_Image Free_Hits_Image;
	
	/// <summary>
	/// Holds the last AD_Height applied to the layout; Update compares against it so the layout is
	/// redone only on change.
	/// </summary>
	private float FAD_Height;
	public static TLevels_Window Instance
	{
		get
		{
			if (FInstance == null)
			{
				GameObject _canvas  = THelper.Get_GameObject ("Canvas", true);
				FInstance = THelper.GetChild_Component<TLevels_Window> (_canvas, "Levels_Window", false);
				if (FInstance == null)
				{
					// SetParent keeps the world transform by default, so the local scale is set
					// back to one after reparenting.
					TLevels_Window FPrefab = Resources.Load<TLevels_Window>("Window/TLevels_Window");
					FInstance = GameObject.Instantiate(FPrefab);
					FInstance.gameObject.transform.SetParent(_canvas.transform);
					FInstance.gameObject.transform.localScale = Vector3.one;
					FInstance.name = "TLevels_Window";
				}
			}
			return FInstance;
		}
	}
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
	public static void Off()
	{
		if (FInstance == null)
		{
			GameObject _canvas  = THelper.Get_GameObject ("Canvas", true);
			FInstance = THelper.GetChild_Component<TLevels_Window> (_canvas, "Levels_Window", false);
			if (FInstance == null)
			{
				return;
			}
		}
		FInstance.gameObject.SetActive(false);
	}
	/// <summary>
	/// −1 marks the value as not read yet. The first get loads it from PlayerPrefs with 0 as the
	/// default, and every set writes and saves it at once, so the choice survives a restart.
	/// </summary>
	private static int FSelect_Page = -1;
	public static int Select_Page
	{
		get
		{
			if (FSelect_Page == -1) {
				FSelect_Page = PlayerPrefs.GetInt ("Select_Page", 0);
			}
			return FSelect_Page;
		}
		set{
			FSelect_Page = value;
			PlayerPrefs.SetInt ("Select_Page", FSelect_Page);
			PlayerPrefs.Save ();
		}
	}

	void Awake()
	{
		this.FLevels_Page = THelper.GetChild_Component<TLevels_Page>(this.gameObject, "Levels_Page", true);

	//	exit botton click
		this.Exit_Button = THelper.GetChild_Component<Button>(this.gameObject, "Exit_Button", true);
		this.Exit_Button.onClick.AddListener(delegate()
		{
			THelper.PlaySound(TPlay_Sushi_Window.Instance.Chef_Exultation_1_AudioClip);

			// The first button starts a 0.5 second fade tagged ExitGame; the second only hides the
			// dialog.
			TMessage_Window.Instance.Show (
				TText_Datas.Instance.Get_Menu_Text (TText_Datas.MENUTEXT.Exit),
				TText_Datas.Instance.Get_Menu_Text (18),    //Leave the game?
				delegate {  //yes
					TFader_Image.Instance.FaderIn (0.5f, "ExitGame");
				},
				TText_Datas.Instance.Get_Menu_Text (19),    //No
				delegate {  //no
					TMessage_Window.Instance.Hide();
				});
		});

	//	hint botton
		this.Hints_Button = THelper.GetChild_Component<Button>(this.gameObject, "Hints_Button", true);
		// Calls the result handler directly with Finished, so each click hides the flashing image
		// and sends a Free_Hints purchase request with 0.
		this.Hints_Button.onClick.AddListener(delegate()
		{
			this.Free_Hits_Image.Hide();
			this.Buy_Free_Hints_HandleShowResult(ShowResult.Finished);
		});

		this.Hints_Button_Text = THelper.GetChild_Component<Text> (this.gameObject, "Hints_Button_Text", true);

		// Mivotec_Button click
		this.Mivotec_Button = THelper.GetChild_Component<Button> (this.gameObject, "Mivotec_Button", true);
		this.Mivotec_Button.onClick.AddListener (delegate {
			Application.OpenURL("https://www.puzzle-studio.example/");
		});

		// Rank_Button click
		this.Rank_Button = THelper.GetChild_Component<Button> (this.gameObject, "Rank_Button", true);
		// Leaderboard and options use the same nesting: fade in, show the window inside the fade
		// callback, then fade out. The window's close callback fades in again, turns the window
		// off and fades out, so each swap happens while the screen is covered.
		this.Rank_Button.onClick.AddListener(delegate()
		{
			TFader_Image.Instance.FaderIn(0.25f, delegate()
			{
				TLeaderBoard_Window.Instance.Show(delegate()
				{
					TFader_Image.Instance.FaderIn(0.25f, delegate()
					{
						TLeaderBoard_Window.Off();
						TFader_Image.Instance.FaderOut(0.25f);
					});
				});
				TFader_Image.Instance.FaderOut(0.25f);
			});
		});

		// Rate_Button click
		this.Rate_Button = THelper.GetChild_Component<Button> (this.gameObject, "Rate_Button", true);
		this.Rate_Button.onClick.AddListener(delegate()
		{
			Application.OpenURL("market://details?id=com.example.puzzlegame");
		});

	//	options botton click
		this.Options_Button = THelper.GetChild_Component<Button>(this.gameObject, "Options_Button", true);
		this.Options_Button.onClick.AddListener(delegate()
		{
			TFader_Image.Instance.FaderIn (0.25f, delegate ()
			{
				TOptions_Window.Instance.Show (delegate {
					TFader_Image.Instance.FaderIn (0.25f, delegate () {
						// Text data is reloaded and this window's labels are rewritten only when
						// the options window reports a language change.
						if (TOptions_Window.Instance.Change_SystemLanguage) {
							TText_Datas.Instance.Init ();
							Update_Language ();
						}

						TOptions_Window.Off ();
						TFader_Image.Instance.FaderOut (0.25f);
					});
				});
				TFader_Image.Instance.FaderOut (0.25f);
			});
		});
		
		// Banner UI for rank
		this.Rank_Image = THelper.GetChild_Component<Image>(this.gameObject, "Rank_Button", true);
		this.Rank_Image_Text = THelper.GetChild_Component<Text>(this.gameObject, "Rank_Image_Text", true);

		// Free_Hits_Image
		this.Free_Hits_Image = THelper.GetChild_Component<TFlash_Image>(this.gameObject, "Free_Hits_Image", true);

		// ExcageAccount_Button
		this.ExcageAccount_Button = THelper.GetChild_Component<Button> (this.gameObject, "ExcageAccount_Button", true);
		this.ExcageAccount_Button.onClick.AddListener (delegate {
			TExChange_Accout_Window.Instance.Show ();
			return;
		});
	}
	void Start()
	{
	}
	void Update()
	{
		// Escape opens the exit dialog by invoking the exit button, but only when none of the
		// listed windows is active, so a press inside one of those does not trigger it here.
		if (Input.GetKeyDown(KeyCode.Escape)
			&& !TMessage_Window.Is_Active
			&& !TPlay_Save_Window.Is_Active
			&& !TLeaderBoard_Window.Is_Active
			&& !TOptions_Window.Is_Active
			&& !TStar_Score_Window.Is_Active
			&& !TPause_Game_Window.Is_Active
			)
		{
			this.Exit_Button.onClick.Invoke();
		}

		// The layout is redone only when AD_Height differs from the last applied value, using the
		// same stretch-and-offset layout as Show.
		if (this.FAD_Height != THelper.AD_Height) {
			this.FAD_Height = THelper.AD_Height;
			
			RectTransform _rectTransform = this.gameObject.GetComponent<RectTransform>();
			_rectTransform.anchorMax = new Vector2(1, 1);
			_rectTransform.anchorMin = new Vector2(0, 0);
			_rectTransform.offsetMax  = new Vector2(0, -THelper.AD_Height);
			_rectTransform.offsetMin  = new Vector2(0, 0);
		}
	}
	public void Show()
	{
		// Recording AD_Height first keeps the next Update from repeating this layout.
		this.FAD_Height = THelper.AD_Height;
		RectTransform _rectTransform = this.gameObject.GetComponent<RectTransform>();
		_rectTransform.anchorMax = new Vector2(1, 1);
		_rectTransform.anchorMin = new Vector2(0, 0);
		_rectTransform.offsetMax  = new Vector2(0, -THelper.AD_Height);
		_rectTransform.offsetMin  = new Vector2(0, 0);

		// Moving the window to the last sibling draws it above the others under the same parent.
		this.transform.SetAsLastSibling ();

		this.FLevels_Page.Show ();
		this.Free_Hits_Image.Show (true);
		this.Update_Language ();
        this.gameObject.SetActive(true);
	}
	public void Hide()
	{
        this.gameObject.SetActive(false);
	}
	public void RefreshActiveCellViews()
	{
		this.FLevels_Page.RefreshActiveCellViews ();
	}
	private void Update_Language()
	{
		// Menu text 22 serves as a format string. Argument 0 is the player's printed rank, or --
		// when no owner entry exists, and argument 1 is the leaderboard total.
		this.Rank_Image_Text.text = string.Format(TText_Datas.Instance.Get_Menu_Text(22)
			, TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data == null ? "--" : THelper.Print_Rank(TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data.Idx, true)
			, TLeaderBoard_Datas.Instance.Total_CC);
		
		TLevels_Window.Instance.Hints_Button_Text.text = string.Format ("{0}", TUsers.Instance.Hints);

		// The width is set after the text so it follows the text's preferred width, with a fixed
		// height of 64.
		this.Rank_Image.rectTransform.sizeDelta = new Vector2 (this.Rank_Image_Text.preferredWidth, 64);
	}
	/// <summary>
	/// Only Finished has an effect, sending a Free_Hints purchase request with 0; Skipped and
	/// Failed do nothing.
	/// </summary>
	private void Buy_Free_Hints_HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			TTitle_Client.Instance.Req_Buy_Item ("Free_Hints", 0);
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
	/// <summary>
	/// Has the same effect as RefreshActiveCellViews: it redraws the visible cells of the embedded
	/// page list.
	/// </summary>
	public void Update_Level_Page()
	{
		this.FLevels_Page.RefreshActiveCellViews ();
	}
	/// <summary>
	/// The page is stored through Select_Page, which also saves it to PlayerPrefs, before this
	/// window hides and the page window opens with that page.
	/// </summary>
	public void OnClick_Page(int _page)
	{
		TLevels_Window.Select_Page = _page;
		TLevels_Window.Instance.Hide ();

		TLevels_Page_Window.Instance.Show (TLevels_Window.Select_Page);
	}
}
