/*
 * Shows a game-over panel under the Canvas with Back and Retry buttons, each of which runs its
 * stored callback and then hides the panel. Show stretches the panel over its parent, stores the
 * callbacks, sets the button labels and locks both buttons for a three-second delay. Update counts
 * that delay down; when it runs out, Update shows an interstitial ad, unlocks the buttons, plays
 * the game-over sound and bounces the button group. The static instance is found by name on first
 * use and cleared on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TGameOver_Window 遊戲結束 畫面
/// </summary>
public class TGameOver_Window : MonoBehaviour
{
	/* - 單一實體 Local Value - */
	// 單一實體
	private static TGameOver_Window FInstance = null;

	// 本身 RectTransform
	private RectTransform FSelf_RectTransform;
	private RectTransform Button_Group;
	private Button Back_Button;
	private Button Retry_Button;
	private Text Back_Button_Text;
	private Text Retry_Button_Text;
	public AudioClip Show_AudioClip;

	private System.Action FBack_callback = null;
	private System.Action FRetry_callback = null;

	private float FPlay_GameOver_Time = 0f;

	/* - Get Set - */
	// 單一實體
	public static TGameOver_Window Instance
	{
        get
		{
			if (FInstance == null)
			{
				GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
				FInstance = THelper.GetChild_Component<TGameOver_Window>(canvas_gameobject, "GameOver_Window", false);
			}
			return FInstance;
		}
	}

	// Get 判斷有無啟用
	public static bool Is_Active
	{
        get
		{
			// Returns false until Instance or Off has found the panel, because this getter never
			// does the lookup itself.
			if (FInstance == null) return false;
			return FInstance.gameObject.activeSelf;
		}
	}

	// off
	public static void Off()
	{
		if (FInstance == null)
		{
			GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
			FInstance = THelper.GetChild_Component<TGameOver_Window>(canvas_gameobject, "GameOver_Window", false);
			// Returns without error when the lookup finds nothing, so Off can be called before the
			// panel exists.
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	/* -Local Unity function - */
	private void Awake()
	{
		// Self
		FSelf_RectTransform = gameObject.GetComponent<RectTransform>();

		Button_Group = THelper.GetChild_Component<RectTransform>(gameObject, "Button_Group", true);
		
		// Back button
		Back_Button = THelper.GetChild_Component<Button>(gameObject, "Back_Button", true);
		Back_Button.onClick.AddListener(() =>
		{
			// With no callback stored, the button only hides the panel.
			if (FBack_callback != null) FBack_callback();

			Hide();
		});
		Back_Button_Text = THelper.GetChild_Component<Text>(gameObject, "Back_Button_Text", true);

		// Retry button
		Retry_Button = THelper.GetChild_Component<Button>(gameObject, "Retry_Button", true);
		Retry_Button.onClick.AddListener(() =>
		{
			if (FRetry_callback != null) FRetry_callback();

			Hide();
		});
		Retry_Button_Text = THelper.GetChild_Component<Text>(gameObject, "Retry_Button_Text", true);
	}

	// Use this for initialization
	private void Start ()
	{
		
	}
	
	// Update is called once per frame
	private void Update ()
	{
        if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape runs the same listener as a Back click, so it calls the back callback and
			// hides the panel.
			Back_Button.onClick.Invoke();
		}

		// A positive value means the post-show delay is still running. Show sets it to 3.0, so at
		// 60 frames per second it reaches zero after about 180 frames.
		if (FPlay_GameOver_Time > 0)
		{
			FPlay_GameOver_Time -= Time.deltaTime;
			if (FPlay_GameOver_Time <= 0)
			{
				THelper.Show_Admob_InterstitialAd(true);
				// Admob_InterstitialAd
				Back_Button.interactable = true;
				Retry_Button.interactable = true;
				// Setting it to exactly zero makes this block run only once per Show, not on every
				// later frame.
				FPlay_GameOver_Time = 0;

				THelper.PlaySound(TPlay_Sushi_Window.Instance.GameOver_AudioClip);
				// The group starts at 1.25 times its size and springs back to normal size over
				// half a second.
				Button_Group.localScale = Vector3.one * 1.25f;
				LeanTween.scale(Button_Group, Vector3.one * 1.0f, 0.5f).setEaseOutElastic();
			}
		}
	}

	public void OnDestroy()
	{
		// Clearing the static reference makes the next Instance call search the Canvas again
		// instead of returning a destroyed object.
		FInstance = null;
	}

	// 設置
	public void Show(System.Action _back_callback = null, System.Action _retry_callback = null)
	{
		// The buttons stay locked until the delay in Update runs out, so no click can run a
		// callback during the first three seconds.
		Back_Button.interactable = false;
		Retry_Button.interactable = false;

		THelper.PlaySound(Show_AudioClip);
		
		FPlay_GameOver_Time = 3.0f;

		// Self
		RectTransform rt = gameObject.GetComponent<RectTransform>();
		rt.anchorMax = new Vector2(1f, 1f);// 錨點 最大(右,上)
		rt.anchorMin = new Vector2(0f, 0f);// 錨點 最小(左,下)
		// Stretches the panel to fill its parent, leaving a strip of height THelper.AD_Height free
		// at the top.
		rt.offsetMax = new Vector2(0, -THelper.AD_Height); // 右上角，相對於上方錨點的偏移
		rt.offsetMin = new Vector2(0, 0f); // 左下角，相對於下方錨點的偏移
		transform.SetAsLastSibling();

		FBack_callback = _back_callback;
		FRetry_callback = _retry_callback;
		Back_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(32);	// Back
		Retry_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(33);	// Retry
		// The fade and scale-in play only when the panel was hidden. Calling Show while the panel
		// is visible just replaces the callbacks, the texts and the delay.
		if (gameObject.activeSelf == false)
		{
			LeanTween.alpha(FSelf_RectTransform, 0.0f, 0);
			LeanTween.alpha(FSelf_RectTransform, 1.0f, 0.5f);
			gameObject.transform.localScale = Vector3.one * 2.0f;
			LeanTween.scale(FSelf_RectTransform, Vector3.one * 1.0f, 0.5f).setEaseOutElastic();
			gameObject.SetActive(true);
		}
		FSelf_RectTransform.SetAsLastSibling();
	}

	// 隱藏
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
