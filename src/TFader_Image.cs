using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TFader_Image a black full-screen image over the canvas, faded in and out between screens.
/// </summary>
public class TFader_Image : MonoBehaviour
{
	private static TFader_Image FInstance = null;

	private Image FSelf_Image;
	private float FFrom_Alpha;
	private float FTo_Alpha;
	private float FAction_Time0;
	private float FAction_Time1;
	private Action FCallback;

	public static TFader_Image Instance
	{
		get
		{
			if (FInstance == null)
			{
				GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
				FInstance = THelper.GetChild_Component<TFader_Image>(canvas_gameobject, "Fader_Image", false);
			}
			return FInstance;
		}
	}

	private void Awake()
	{
		FInstance = this;
		FSelf_Image = GetComponent<Image>();
	}

	private void Update()
	{
		if (FAction_Time1 > 0)
		{
			FAction_Time1 -= Time.deltaTime;
			if (FAction_Time1 < 0) FAction_Time1 = 0;
			FSelf_Image.color = new Color(0, 0, 0, Mathf.Lerp(FFrom_Alpha, FTo_Alpha, 1 - FAction_Time1 / FAction_Time0));
			if (FAction_Time1 == 0)
			{
				// The callback is taken first, so that it may start the next fade.
				Action _callback = FCallback;
				FCallback = null;
				if (FTo_Alpha == 0) gameObject.SetActive(false);
				if (_callback != null) _callback();
			}
		}
	}

	// Covers the screen at once.
	public void Mask_On()
	{
		Cover(1);
	}

	// Fades to black over _time seconds, then calls back.
	public void FaderIn(float _time, Action _callback)
	{
		Fade(gameObject.activeSelf ? FSelf_Image.color.a : 0, 1, _time, _callback);
	}

	// Fades to black, then runs the command: "ExitGame" quits.
	public void FaderIn(float _time, string _command)
	{
		FaderIn(_time, () =>
		{
			if (_command == "ExitGame") THelper.Exit();
		});
	}

	// Uncovers the screen over _time seconds, then hides.
	public void FaderOut(float _time = 0.5f)
	{
		if (!gameObject.activeSelf) return;
		Fade(FSelf_Image.color.a, 0, _time, null);
	}

	private void Fade(float _from, float _to, float _time, Action _callback)
	{
		FFrom_Alpha = _from;
		FTo_Alpha = _to;
		FAction_Time0 = FAction_Time1 = _time;
		FCallback = _callback;
		Cover(_from);
	}

	private void Cover(float _alpha)
	{
		RectTransform rt = GetComponent<RectTransform>();
		rt.anchorMax = new Vector2(1f, 1f);
		rt.anchorMin = new Vector2(0f, 0f);
		rt.offsetMax = new Vector2(0, 0);
		rt.offsetMin = new Vector2(0, 0);
		rt.SetAsLastSibling();
		FSelf_Image.color = new Color(0, 0, 0, _alpha);
		gameObject.SetActive(true);
	}
}
