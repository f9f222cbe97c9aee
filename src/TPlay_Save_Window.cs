/*
 * Offers three choices on the Canvas: close, continue and new. Each choice runs the callback given
 * to the latest Show, then hides the window. Instance and Off look the window up under the Canvas
 * by name until Awake records it, and Is_Active stays false until then. Show rewrites all three
 * labels from the current language's menu texts each time, so they follow a language change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TPlay_Save_Window asks, when a saved game exists, to close, continue it or start anew.
/// </summary>
public class TPlay_Save_Window : MonoBehaviour
{
	private static TPlay_Save_Window FInstance = null;

	private Text Close_Button_Text;
	private Text Continue_Button_Text;
	private Text New_Button_Text;

	private Action FClose_callback;
	private Action FContinue_callback;
	private Action FNew_callback;

	public static TPlay_Save_Window Instance
	{
		get
		{
			if (FInstance == null)
			{
				GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
				FInstance = THelper.GetChild_Component<TPlay_Save_Window>(canvas_gameobject, "Play_Save_Window", false);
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
			GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
			FInstance = THelper.GetChild_Component<TPlay_Save_Window>(canvas_gameobject, "Play_Save_Window", false);
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	private void Awake()
	{
		FInstance = this;
		// Each button calls back while the window is still active, then hides it.
		THelper.GetChild_Component<Button>(gameObject, "Close_Button", true).onClick.AddListener(() =>
		{
			// With a null callback, the press only hides the window.
			if (FClose_callback != null) FClose_callback();
			Hide();
		});
		THelper.GetChild_Component<Button>(gameObject, "Continue_Button", true).onClick.AddListener(() =>
		{
			if (FContinue_callback != null) FContinue_callback();
			Hide();
		});
		THelper.GetChild_Component<Button>(gameObject, "New_Button", true).onClick.AddListener(() =>
		{
			if (FNew_callback != null) FNew_callback();
			Hide();
		});
		Close_Button_Text = THelper.GetChild_Component<Text>(gameObject, "Close_Button_Text", true);
		Continue_Button_Text = THelper.GetChild_Component<Text>(gameObject, "Continue_Button_Text", true);
		New_Button_Text = THelper.GetChild_Component<Text>(gameObject, "New_Button_Text", true);
	}

	public void Show(Action _close_callback, Action _continue_callback, Action _new_callback)
	{
		RectTransform rt = GetComponent<RectTransform>();
		rt.anchorMax = new Vector2(1f, 1f);
		rt.anchorMin = new Vector2(0f, 0f);
		// The window stretches to its parent minus a top strip of THelper.AD_Height, and is moved
		// to last sibling so it lies above the Canvas's other children.
		rt.offsetMax = new Vector2(0, -THelper.AD_Height);
		rt.offsetMin = new Vector2(0, 0);
		rt.SetAsLastSibling();

		// Each Show replaces all three callbacks, so a button runs only those of the latest call.
		FClose_callback = _close_callback;
		FContinue_callback = _continue_callback;
		FNew_callback = _new_callback;
		Close_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(4);	// Close
		Continue_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(TText_Datas.MENUTEXT.OldLevelPlay);
		New_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(TText_Datas.MENUTEXT.LevelPlay);
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
