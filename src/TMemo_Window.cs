/*
 * Shows a modal message with up to two buttons and keeps the labels and callbacks passed to Show.
 * Show lays the window out, hides any button whose label is empty, sizes the content to the
 * message and starts a quarter-second fade of the backdrop, which Update advances each frame. The
 * buttons only play a click sound and run their callback, and closing is left to Hide or Off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TMemo_Window : MonoBehaviour
{
	[HideInInspector]
	public Button OK_Button;
	private Text OK_Button_Text;
	[HideInInspector]
	public Button Cancel_Button;
	private Text Cancel_Button_Text;

	[HideInInspector]
	private Text Message_Text;

	/// <summary>
	/// Set by Awake and cleared by OnDestroy, so Instance searches the canvas only before the
	/// window has woken or after it is destroyed.
	/// </summary>
	private static TMemo_Window FInstance;
	private Image FSelf_Image;
	/// <summary>
	/// FAction_Time0 is the fade length and FAction_Time1 the time left; Update derives the
	/// backdrop alpha from their ratio.
	/// </summary>
	private float FAction_Time0;
	private float FAction_Time1;
	
	private RectTransform Content;
	private string FMessage;
	private string FOK_Label;
	private Action FOK_callback;
	private string FCancel_Label;
	private Action FCancel_callback;
	public AudioClip Show_AudioClip;
	public static TMemo_Window Instance
	{
		get
		{
			if (FInstance == null)
			{
				GameObject _canvas  = THelper.Get_GameObject ("Canvas", true);
				FInstance = THelper.GetChild_Component<TMemo_Window> (_canvas, "Memo_Window", false);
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
			FInstance = THelper.GetChild_Component<TMemo_Window> (_canvas, "Memo_Window", false);
			if (FInstance == null)
			{
				return;
			}
		}
		FInstance.gameObject.SetActive(false);
	}
	void Awake()
	{
		FInstance = this;
		
		this.FSelf_Image = this.GetComponent<Image>();
		this.Message_Text = THelper.GetChild_Component<Text>(this.gameObject, "Message_Text", true);
		
		this.OK_Button = THelper.GetChild_Component<Button>(this.gameObject, "OK_Button", true);
		this.OK_Button_Text = THelper.GetChild_Component<Text>(this.gameObject, "OK_Button_Text", true);
		this.OK_Button.onClick.AddListener(delegate()
		{
			THelper.PlaySound(TTitle_Manger.Instance.Click_AudioClip);
			// A null callback leaves the window open, and only the sound plays.
			if (this.FOK_callback != null)
			{
				this.FOK_callback();
			}
		});
		
		this.Cancel_Button = THelper.GetChild_Component<Button>(this.gameObject, "Cancel_Button", true);
		this.Cancel_Button_Text = THelper.GetChild_Component<Text>(this.gameObject, "Cancel_Button_Text", true);
		this.Cancel_Button.onClick.AddListener(delegate()
		{
			THelper.PlaySound(TTitle_Manger.Instance.Click_AudioClip);
			if (this.FCancel_callback != null)
			{
				this.FCancel_callback();
			}
		});
		
		this.Content = THelper.GetChild_Component<RectTransform>(this.gameObject, "Content", true);
	}

	void OnDestroy()
	{
		FInstance = null;
	}

	void Start()
	{
	}

	void Update()
	{
		// Escape acts like Cancel even when the cancel button is hidden, so with no cancel
		// callback it only plays the click sound.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.Cancel_Button.onClick.Invoke();
		}
		else
		{
			if (this.FAction_Time1 > 0)
			{
				this.FAction_Time1 -= Time.deltaTime;
				// Clamping to 0 makes the final alpha exactly 1. With both times at 0.25, the
				// alpha is 0.5 after 0.125 s, and it stays at 1 once the time runs out.
				if (this.FAction_Time1 < 0)
				{
					this.FAction_Time1 = 0;
				}
				this.FSelf_Image.color = new Color(0, 0, 0, 1 - this.FAction_Time1 / this.FAction_Time0);
			}
		}
	}
	
	/// <summary>
	/// With the default empty cancel label, only the OK button is shown.
	/// </summary>
	public void Show(string _message, string _ok_label, Action _ok_callback = null, string _cancel_label = "", Action _cancel_callback = null)
	{
		RectTransform _rectTransform = this.gameObject.GetComponent<RectTransform>();
		_rectTransform.anchorMax = new Vector2(1, 1);
		_rectTransform.anchorMin = new Vector2(0, 0);
		_rectTransform.offsetMax  = new Vector2(0, -THelper.AD_Height);
		_rectTransform.offsetMin  = new Vector2(0, 0);
		_rectTransform.SetAsLastSibling ();
		
		this.FMessage = _message;
		this.FOK_Label = _ok_label;
		this.FOK_callback = _ok_callback;
		this.FCancel_Label = _cancel_label;
		this.FCancel_callback = _cancel_callback;
		
		this.Message_Text.text = this.FMessage;
		this.OK_Button_Text.text = this.FOK_Label;
		this.Cancel_Button_Text.text = this.FCancel_Label;
		
		// A button is shown only for a non-empty label, so a null or empty OK label hides OK as
		// well.
		this.OK_Button.gameObject.SetActive(!string.IsNullOrEmpty(this.OK_Button_Text.text));
		this.Cancel_Button.gameObject.SetActive(!string.IsNullOrEmpty(this.Cancel_Button_Text.text));
		
		// Resetting both times makes each Show fade the backdrop from transparent to opaque black
		// over 0.25 s.
		this.FAction_Time0 = this.FAction_Time1 = 0.25f;
		this.FSelf_Image.color = new Color(0, 0, 0, 0);
		
        THelper.PlaySound(Show_AudioClip);

        // The content height follows the message's preferred height, so a longer text gets a
        // taller area.
        this.Content.sizeDelta = new Vector2(this.Content.sizeDelta.x, this.Message_Text.preferredHeight);

        this.gameObject.SetActive(true);
	}
	public void Hide()
	{
        this.gameObject.SetActive(false);
	}
}
