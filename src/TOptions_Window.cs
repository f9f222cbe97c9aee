using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TOptions_Window the options: the language of the menu texts.
/// </summary>
public class TOptions_Window : MonoBehaviour
{
	private static TOptions_Window FInstance;

	// The languages the language button steps through; menu texts 6, 7 and 8 are their names.
	private static readonly SystemLanguage[] FLanguages = { SystemLanguage.English, SystemLanguage.ChineseTraditional, SystemLanguage.ChineseSimplified };

	private Button Language_Button;
	private Text Language_Button_Text;
	private Button Close_Button;
	private Text Close_Button_Text;

	private Action FClose_callback;
	private SystemLanguage FShow_SystemLanguage;

	public static TOptions_Window Instance
	{
		get
		{
			if (FInstance == null)
			{
				GameObject _canvas = THelper.Get_GameObject("Canvas", true);
				FInstance = THelper.GetChild_Component<TOptions_Window>(_canvas, "Options_Window", false);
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
	public static void Off()
	{
		if (FInstance == null)
		{
			GameObject _canvas = THelper.Get_GameObject("Canvas", true);
			FInstance = THelper.GetChild_Component<TOptions_Window>(_canvas, "Options_Window", false);
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	// True when the language now differs from the one at Show.
	public bool Change_SystemLanguage
	{
		get { return TGameData.Instance.systemLanguage != FShow_SystemLanguage; }
	}

	void Awake()
	{
		Language_Button = THelper.GetChild_Component<Button>(gameObject, "Language_Button", true);
		Language_Button_Text = THelper.GetChild_Component<Text>(gameObject, "Language_Button_Text", true);
		Language_Button.onClick.AddListener(delegate()
		{
			THelper.PlaySound(TTitle_Manger.Instance.Click_AudioClip);
			// Any other language counts as index -1, so the next one is English.
			int _idx = Array.IndexOf(FLanguages, TGameData.Instance.systemLanguage);
			TGameData.Instance.systemLanguage = FLanguages[(_idx + 1) % FLanguages.Length];
			Update_Language_Text();
		});

		Close_Button = THelper.GetChild_Component<Button>(gameObject, "Close_Button", true);
		Close_Button_Text = THelper.GetChild_Component<Text>(gameObject, "Close_Button_Text", true);
		// The callback hides the window.
		Close_Button.onClick.AddListener(delegate()
		{
			THelper.PlaySound(TTitle_Manger.Instance.Click_AudioClip);
			if (FClose_callback != null) FClose_callback();
		});
	}

	void OnDestroy()
	{
		FInstance = null;
	}

	public void Show(Action _close_callback)
	{
		RectTransform _rectTransform = GetComponent<RectTransform>();
		_rectTransform.anchorMax = new Vector2(1, 1);
		_rectTransform.anchorMin = new Vector2(0, 0);
		_rectTransform.offsetMax = new Vector2(0, -THelper.AD_Height);
		_rectTransform.offsetMin = new Vector2(0, 0);
		_rectTransform.SetAsLastSibling();

		FClose_callback = _close_callback;
		FShow_SystemLanguage = TGameData.Instance.systemLanguage;
		Close_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(4);	// Close
		Update_Language_Text();
		gameObject.SetActive(true);
	}

	// The current language's name; English when it is none of the three.
	private void Update_Language_Text()
	{
		int _idx = Array.IndexOf(FLanguages, TGameData.Instance.systemLanguage);
		Language_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(6 + Math.Max(_idx, 0));
	}
}
