/*
 * Shows a titled message with an OK button and an optional Cancel button, stretched over the
 * Canvas below a top strip. A button press runs the callback handed to the latest Show. Instance
 * and Off look the window up under the Canvas by name until Awake records it. Each Show replaces
 * both callbacks, so a press runs only those of the latest call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TMessage_Window a two-line message with OK and, when labelled, Cancel. The buttons only call
/// back; the callers hide the window.
/// </summary>
public class TMessage_Window : MonoBehaviour
{
	private static TMessage_Window FInstance = null;

	private Text Title_Text;
	private Text Message_Text;
	private Button OK_Button;
	private Text OK_Button_Text;
	private Button Cancel_Button;
	private Text Cancel_Button_Text;
	public AudioClip Show_AudioClip;

	private Action FOK_callback;
	private Action FCancel_callback;

	public static TMessage_Window Instance
	{
		get
		{
			if (FInstance == null)
			{
				GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
				FInstance = THelper.GetChild_Component<TMessage_Window>(canvas_gameobject, "Message_Window", false);
			}
			return FInstance;
		}
	}

	public static bool Is_Active
	{
		get
		{
			// Unlike Instance, this does no lookup, so it stays false until the window has been
			// fetched or has woken.
			if (FInstance == null) return false;
			return FInstance.gameObject.activeSelf;
		}
	}

	public static void Off()
	{
		if (FInstance == null)
		{
			GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
			FInstance = THelper.GetChild_Component<TMessage_Window>(canvas_gameobject, "Message_Window", false);
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	private void Awake()
	{
		FInstance = this;
		Title_Text = THelper.GetChild_Component<Text>(gameObject, "Title_Text", true);
		Message_Text = THelper.GetChild_Component<Text>(gameObject, "Message_Text", true);

		OK_Button = THelper.GetChild_Component<Button>(gameObject, "OK_Button", true);
		OK_Button_Text = THelper.GetChild_Component<Text>(gameObject, "OK_Button_Text", true);
		// Each button plays the click sound even when no callback is set; with a null callback,
		// that sound is all the press does.
		OK_Button.onClick.AddListener(() =>
		{
			THelper.PlaySound(TTitle_Manger.Instance.Click_AudioClip);
			if (FOK_callback != null) FOK_callback();
		});

		Cancel_Button = THelper.GetChild_Component<Button>(gameObject, "Cancel_Button", true);
		Cancel_Button_Text = THelper.GetChild_Component<Text>(gameObject, "Cancel_Button_Text", true);
		Cancel_Button.onClick.AddListener(() =>
		{
			THelper.PlaySound(TTitle_Manger.Instance.Click_AudioClip);
			if (FCancel_callback != null) FCancel_callback();
		});
	}

	private void Update()
	{
		// Escape is Cancel, even when the cancel button is hidden (as in TMemo_Window).
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Invoking the listener plays the same sound and runs the same cancel callback as a
			// press. Update runs only while the window is active, so Escape does nothing while it
			// is hidden.
			Cancel_Button.onClick.Invoke();
		}
	}

	public void Show(string _title, string _message, Action _ok_callback = null, string _cancel_label = "", Action _cancel_callback = null)
	{
		RectTransform rt = GetComponent<RectTransform>();
		rt.anchorMax = new Vector2(1f, 1f);
		rt.anchorMin = new Vector2(0f, 0f);
		// The window stretches to its parent, and its top edge is pulled down by
		// THelper.AD_Height. Moving it to last sibling draws it above the other Canvas children.
		rt.offsetMax = new Vector2(0, -THelper.AD_Height);
		rt.offsetMin = new Vector2(0, 0);
		rt.SetAsLastSibling();

		FOK_callback = _ok_callback;
		FCancel_callback = _cancel_callback;

		Title_Text.text = _title;
		Message_Text.text = _message;
		OK_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(5);	// OK
		Cancel_Button_Text.text = _cancel_label;
		// A null or empty _cancel_label, the default, gives a one-button message.
		Cancel_Button.gameObject.SetActive(!string.IsNullOrEmpty(_cancel_label));

		THelper.PlaySound(Show_AudioClip);
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
