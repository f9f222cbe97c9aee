/*
 * Drives the title scene as a small state machine. Next records a pending state and an optional
 * delay. Update counts the delay down, then makes the pending state current and runs that state's
 * entry step once. Server replies arrive through OnEventArgs and feed Next. The usual path is
 * Req_Login, Ret_Login, Req_Title_Data, then Ret_Title_Data (level window shown, save file read),
 * then Req_Play_Game and Ret_Play_Game, or Load_Game from the save file. Start hides the other
 * windows, sets up ads and picks the first state from the login status.
 */
using UnityEngine;
using UnityEngine.Advertisements;

//==============================================================================
public class TTitle_Manger : MonoBehaviour {

	//========================================================================
	// Private 변수
	//========================================================================
    private static TTitle_Manger FInstance = null;
	public AudioClip	Click_AudioClip;

	private enum TGameState {
		None,

		Req_Login,
		Ret_Login,

		Req_Title_Data,
		Ret_Title_Data,

		Req_Play_Game,
		Ret_Play_Game,

		Play_Save_Game,

		Load_Game,
	}
	/// <summary>
	/// FNext_GameState holds the pending state, with None meaning nothing is queued; FGameState is
	/// the state whose entry step ran last.
	/// </summary>
	private TGameState		FNext_GameState = TGameState.None;
	private TGameState		FGameState		= TGameState.None;
	/// <summary>
	/// Seconds to wait before the pending state is applied.
	/// </summary>
	private float			FNext_Delay		= 0;

	/// <summary>
	/// Parsed save file for the current user, or null when none was found; SaveGame_Level reads
	/// from it.
	/// </summary>
	private IniFile 		FSaveIni		= null;

	//========================================================================
	public static TTitle_Manger Instance {
        get
        {
            if ( FInstance == null ) {
                // Found by type in the scene rather than by name, then cached.
                FInstance = FindObjectOfType<TTitle_Manger>();
            }
            return FInstance;
        }
    }
	public static bool Is_Active {
		get
		{
			if ( FInstance == null ) return false;
			return FInstance.gameObject.activeSelf;
		}
	}
    /// <summary>
    /// Finds the manager by the object name Title_Manger and never creates one.
    /// </summary>
    public static void Off()
    {
        if ( FInstance == null ) {
            FInstance = THelper.Get_Component<TTitle_Manger>("Title_Manger", false);
            if ( FInstance == null ) {
                return;
            }
        }
        FInstance.gameObject.SetActive(false);
    }

    //========================================================================
	// 초기화
	//========================================================================
    // Use this for initialization
    void Start() {
		if (Advertisement.isSupported && !Advertisement.isInitialized) {
			Advertisement.Initialize(THelper.Unity_Ads_AppID, THelper.Unity_Ads_TestMode);
		}
		THelper.Init_Admob_InterstitialAd();

        TFader_Image.Instance.Mask_On();

		THelper.Screen_FrameRate 	= 30;

		TEventArgs.OnEventArgs += OnEventArgs;

		// Each listed window is switched off, so the title starts with none of them showing.
		TPause_Game_Window.Off();
		TOptions_Window.Off();
		TMessage_Window.Off();
		TMemo_Window.Off();
		TMessage_Toast.Off();
		TFX_Camera.Off();
		TLevels_Page_Window.Off();
		TInfo_Window.Off();
		TStar_Score_Window.Off();
		TLevels_Window.Off();
		TBusy_Window.Off();
		TLeaderBoard_Window.Off();
		TPlay_Save_Window.Off();
		TUnlocked_Level_Window.Off();
		TExChange_Accout_Window.Off();
		TPlay_Sushi_Window.Off();
		TGameOver_Window.Off();
		THelper_Window.Off();
		// If already logged in, goes straight to the post-login step; otherwise the busy window
		// covers the login attempt.
		if ( TSend_Cmd.Is_Login() ) {
			// 연결된 상태
			Next(TGameState.Ret_Login);
		} else {
			TBusy_Window.Instance.Show();
			// 연결되지 않는 상태
			Next(TTitle_Manger.TGameState.Req_Login);
		}
    }
	void OnDestroy()
	{
		TEventArgs.OnEventArgs -= OnEventArgs;
    }
	/// <summary>
	/// Only schedules the state: its step runs in a later Update once the delay is 0. A second call
	/// before then replaces the pending state. Next(None) also clears the current state.
	/// </summary>
	private void Next(TGameState _state, float delay = 0) {
		FNext_Delay 	= delay;
		FNext_GameState = _state;

		if ( _state == TGameState.None ) {
			FGameState 	= TGameState.None;
		}
	}

    //========================================================================
	// Event 처리
	//========================================================================
	private void OnEventArgs(TEventArgs e) {
		switch (e.ID) {
		case TEventArgs.IDs.Ret_Login:
			Next(TGameState.Ret_Login);
			break;
		case TEventArgs.IDs.Ret_Title_Data:
			Next(TGameState.Ret_Title_Data);
			break;
		case TEventArgs.IDs.Ret_Disconnect:
            TMessage_Window.Instance.Show(TText_Datas.Instance.Get_Menu_Text( 1),         // "Game Server is not" : "Disconnected"
                TText_Datas.Instance.Get_Menu_Text( 2),         // "currently running." : "Exit program"
                () =>
                {
                    TFader_Image.Instance.FaderIn(1, "ExitGame");
                }, string.Empty, null
            );
			break;
		case TEventArgs.IDs.Ret_Buy_Item:
            string _msg = string.Empty;
            // Unknown item types leave the toast text empty.
            switch (e.Get<string>("Item_Type"))
            {
            case "Remove_AD":
                _msg = TText_Datas.Instance.Get_Menu_Text(29);      //"Purchase is successfull.\nNo ads from now on.";
                break;
            case "Free_Remove_AD":
                _msg = TText_Datas.Instance.Get_Menu_Text(30);      //"For six hours to play is successfull.\nNo ads.";
                break;
            case "Free_Hints":
                _msg = TText_Datas.Instance.Get_Menu_Text(31);      //"Give a free hint for six hours.\nHints are 5 items.";
                break;
            }
			TMessage_Toast.Instance.Show(_msg, () =>
			{
				// 등록 완료
                if ( TLevels_Window.Instance.gameObject.activeSelf ) {
				    // After the toast, any open window that shows a hints count is refreshed, and
				    // its button pops from 1.5 times to normal size over one second.
				    TLevels_Window.Instance.Hints_Button_Text.text = string.Format("{0}", TUsers.Instance.Hints);

                    LeanTween.scale(TLevels_Window.Instance.Hints_Button.GetComponent<RectTransform>(), Vector3.one * 1.5f, 0);
                    LeanTween.scale(TLevels_Window.Instance.Hints_Button.GetComponent<RectTransform>(), Vector3.one, 1).setEaseOutElastic();
                }
                if ( TPlay_Sushi_Window.Instance.gameObject.activeSelf ) {
				    TPlay_Sushi_Window.Instance.Hints_Button_Text.text = string.Format("{0}", TUsers.Instance.Hints);

                    LeanTween.scale(TPlay_Sushi_Window.Instance.Hints_Button.GetComponent<RectTransform>(), Vector3.one * 1.5f, 0);
                    LeanTween.scale(TPlay_Sushi_Window.Instance.Hints_Button.GetComponent<RectTransform>(), Vector3.one, 1).setEaseOutElastic();
                }
			}, 5f);
			break;
		case TEventArgs.IDs.Ret_Play_Game:
			Next(TGameState.Ret_Play_Game);
			break;
		}
	}

    // Update is called once per frame
    void Update() {
		if ( FNext_Delay > 0 ) {
			FNext_Delay -= Time.deltaTime;
			if ( FNext_Delay < 0 ) {
				FNext_Delay = 0;
			}
		}

		// Each entry step runs once per transition because the pending state is cleared before the
		// switch; a step may queue the next state itself.
		if ( FNext_Delay == 0 && FNext_GameState != TGameState.None ) {
			// 상태 천이
			FGameState = FNext_GameState;
			FNext_GameState = TGameState.None;

			// 초기화
			switch ( FGameState ) {
			case TGameState.Req_Login:
				// Checked again here because login may already have finished.
				if ( TSend_Cmd.Is_Login() ) {
					Next(TGameState.Ret_Login);
				} else {
					TBusy_Window.Instance.Show();
					// 연결 시도
					TClient.Instance.Req_Login();
				}
				break;
			case TGameState.Ret_Login:
                // Login done: show the banner and request title data with no delay.
                THelper.Show_AdMob_Banner();
                Next(TGameState.Req_Title_Data);
				break;

			case TGameState.Req_Title_Data:
				TBusy_Window.Instance.Show();
				TTitle_Client.Instance.Req_Title_Data();
				break;
			case TGameState.Ret_Title_Data:
				// 레벨 창을 Off하고 ; 다시 띄운다.
				TLevels_Window.Off();

				// Full setup runs only when the level window is not active after Off: fade, title
				// music, read the save file, show levels. Otherwise its pages are just refreshed.
				if ( ! TLevels_Window.Is_Active ) {
					TBusy_Window.Instance.Hide();
                    TFader_Image.Instance.FaderOut();
					THelper.PlayMusic("Bgm/Title", 2, 2, false);

					// The save file path is per user id under the temporary cache folder, e.g.
					// .../user/42/save.txt for id 42.
					string _SaveFile = Application.temporaryCachePath + string.Format("/user/{0}/save.txt", TUsers.Instance.Owner.Id);
					if (System.IO.File.Exists(_SaveFile) ) {
						FSaveIni = new IniFile();
						FSaveIni.Load(_SaveFile);
					} else {
						FSaveIni = null;
					}

					// 레벨 선택창 보여주기.
					TLevels_Window.Instance.Show();
				} else {
					// 레벨 갱신만 한다.
					TLevels_Window.Instance.Update_Level_Page();
				}
				break;
			case TGameState.Req_Play_Game:
				TBusy_Window.Instance.Show();
				TTitle_Client.Instance.Req_Play_Game(TPlay_Sushi_Window.Instance.Level);
				break;
			case TGameState.Ret_Play_Game:
				TBusy_Window.Instance.Hide();
				// Empty level data counts as a failed request; after the message, the level window
				// closes and title data is requested again.
				if (string.IsNullOrEmpty(TPlay_Sushi_Window.Instance.Level_Data)) {
					// "Unable to communicate" : "with the server."
					TMessage_Window.Instance.Show(TText_Datas.Instance.Get_Menu_Text(37), TText_Datas.Instance.Get_Menu_Text(38),
						() =>
						{
                            TLevels_Window.Off();

							TMessage_Window.Off();      // 강제로 닫는다.
                            Next(TGameState.Req_Title_Data);        // 새로 받는다.
						}, string.Empty, null);
				} else {

					TLevels_Page_Window.Instance.Hide();
					TLevels_Window.Instance.Hide();
					TPlay_Sushi_Window.Instance.Show(false);
				}
				break;
			case TGameState.Load_Game:
				// Reached only through the save prompt, which appears only when SaveGame_Level >
				// 0, so FSaveIni is loaded here.
				TPlay_Sushi_Window.Instance.Level = SaveGame_Level;     // 비연결시 사용하는 값.
				TPlay_Sushi_Window.Instance.Level_Data = FSaveIni.Get_Text();

				TLevels_Page_Window.Instance.Hide();
				TLevels_Window.Instance.Hide();
				TPlay_Sushi_Window.Instance.Show(true);
				break;
			}
		}
    }
	public void OnClick_Level_Button(int _level) {
		THelper.PlaySound(Click_AudioClip);

		// With a saved game, the save prompt chooses. Its second callback loads the save, its
		// third requests the clicked level, and its first does nothing.
		if (SaveGame_Level > 0) {
			TPlay_Save_Window.Instance.Show(() => {
			},
			() => {
				Next(TGameState.Load_Game);
			},
			() => {
				TPlay_Sushi_Window.Instance.Level = _level;
				Next(TGameState.Req_Play_Game);
			});
		} else {
			TPlay_Sushi_Window.Instance.Level = _level;
			Next(TGameState.Req_Play_Game);
		}
	}
	/// <summary>
	/// Same as a level click, but the new game requests level 0.
	/// </summary>
	public void OnClick_Play_Button() {
		THelper.PlaySound(Click_AudioClip);

		if (SaveGame_Level > 0) {
			TPlay_Save_Window.Instance.Show(() => {
			},
			() => {
				Next(TGameState.Load_Game);
			},
			() => {
				// 처음부터 시작
				TPlay_Sushi_Window.Instance.Level = 0;
				Next(TGameState.Req_Play_Game);
			});
		} else {
			TPlay_Sushi_Window.Instance.Level = 0;
			Next(TGameState.Req_Play_Game);
		}
	}
	public int SaveGame_Level {
		get
		{
			// No save file means level 0, which callers treat as no saved game.
			if ( FSaveIni == null ) {
				return 0;
			}
			return FSaveIni.GetValue_AsInt("SaveData", "Level", 0);
		}
	}
	public bool Is_Have_SaveGame()
	{
		return (SaveGame_Level != 0);
	}
	public void Clear_Game() {
		string _SaveFile = Application.temporaryCachePath + string.Format("/user/{0}/save.txt", TUsers.Instance.Owner.Id);
		if (! System.IO.File.Exists(_SaveFile) ) {
			return;
		}
		System.IO.File.Delete(_SaveFile);
		// Dropping FSaveIni makes SaveGame_Level return 0 right away.
		FSaveIni = null;
	}
    /// <summary>
    /// Closes the play window and requests title data again, which reruns the Ret_Title_Data setup.
    /// </summary>
    public void OnNext_Req_Title_Data() {
        TPlay_Sushi_Window.Off();
        Next(TGameState.Req_Title_Data);
    }
    public void OnNext_Req_Play_Game(int _level) {
        TPlay_Sushi_Window.Instance.Level = _level;
        Next(TGameState.Req_Play_Game);
    }
    /// <summary>
    /// A locked level is requested from the server the same way as any other level.
    /// </summary>
    public void OnClick_Locked_Level_Button(int _level) {
        TPlay_Sushi_Window.Instance.Level = _level;
        Next(TGameState.Req_Play_Game);
    }
}
