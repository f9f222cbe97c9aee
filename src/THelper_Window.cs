/*
 * Shows a help panel under the Canvas with one Close button, which runs an optional callback and
 * then hides the panel. Show stretches the panel over its parent, stores the callback and sets the
 * button label. It also plays a fade and scale-in if the panel was hidden, and picks a help image
 * file to match the game's language. The static instance is found by name on first use and cleared
 * on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// THelper_Window 說明 畫面
/// </summary>
public class THelper_Window : MonoBehaviour
{
	/* - 單一實體 Local Value - */
	// 單一實體
	private static THelper_Window FInstance = null;

	// RectTransform
	private RectTransform FSelf_RectTransform;
	private Button Close_Button;
	private Text Close_Button_Text;
	public AudioClip Show_AudioClip;

	private TStreamingAssets_Image Helper_Image;

	private System.Action FClose_callback = null;


	/* - Get Set - */
	// 單一實體
	public static THelper_Window Instance
	{
        get
		{
			if (FInstance == null)
			{
				GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
				FInstance = THelper.GetChild_Component<THelper_Window>(canvas_gameobject, "Helper_Window", false);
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
			FInstance = THelper.GetChild_Component<THelper_Window>(canvas_gameobject, "Helper_Window", false);
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	/* -Local Unity function - */
	private void Awake()
	{
		// Self_RectTransform
		FSelf_RectTransform = gameObject.GetComponent<RectTransform>();

		Helper_Image = THelper.GetChild_Component<TStreamingAssets_Image>(gameObject, "Helper_Image", true);

		Close_Button = THelper.GetChild_Component<Button>(gameObject, "Close_Button", true);
		Close_Button.onClick.AddListener(() =>
		{
			// With no callback stored, the button only hides the panel.
			if (FClose_callback != null) FClose_callback();

			Hide();
		});
		Close_Button_Text = THelper.GetChild_Component<Text>(gameObject, "Close_Button_Text", true);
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
			// Escape acts like a Close click. Nothing here ever disables the button, so the panel
			// can be closed at once.
			Close_Button.onClick.Invoke();
		}
	}

	public void OnDestroy()
	{
		FInstance = null;
	}

	public void Show(System.Action _close_callback = null)
	{
		THelper.PlaySound(Show_AudioClip);

		// Self
		RectTransform rt = gameObject.GetComponent<RectTransform>();
		rt.anchorMax = new Vector2(1f, 1f);// 錨點 最大(右,上)
		rt.anchorMin = new Vector2(0f, 0f);// 錨點 最小(左,下)
		rt.offsetMax = new Vector2(0, -THelper.AD_Height); // 右上角，相對於上方錨點的偏移
		rt.offsetMin = new Vector2(0, 0f); // 左下角，相對於下方錨點的偏移
		// Moving the panel to the last sibling draws it above the other children of its parent.
		transform.SetAsLastSibling();

		// Each Show replaces the earlier callback, so calling Show without one clears it.
		FClose_callback = _close_callback;
		Close_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(4);
		
		if (gameObject.activeSelf == false)
		{
			LeanTween.alpha(FSelf_RectTransform, 0.0f, 0);
			LeanTween.alpha(FSelf_RectTransform, 1.0f, 0.5f);
			gameObject.transform.localScale = Vector3.one * 2.0f;
			LeanTween.scale(FSelf_RectTransform, Vector3.one * 1.0f, 0.5f).setEaseOutElastic();
			gameObject.SetActive(true);
		}
		FSelf_RectTransform.SetAsLastSibling();

		// Keeps the help image in proportion instead of stretching it to fill its rect.
		Helper_Image.GetComponent<Image>().preserveAspect = true;
		switch(TGameData.Instance.systemLanguage)
		{
			case SystemLanguage.ChineseTraditional:
				Helper_Image.Set_FileName("Helper_zh_TW.jpg");
				break;
			case SystemLanguage.ChineseSimplified:
				Helper_Image.Set_FileName("Helper_zh_CN.jpg");
				break;
			// Any language other than the two Chinese variants falls back to the English image.
			default:
				Helper_Image.Set_FileName("Helper_en_US.jpg");
				break;
		}
	}

	// 隱藏
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
