/*
 * Shows a message on the Canvas's Message_Toast child and counts the given seconds down frame by
 * frame in Update, then hides itself and runs the callback. Instance and Off look the toast up
 * under the Canvas by name until Awake records it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TMessage_Toast a message that hides itself after some seconds, then calls back.
/// </summary>
public class TMessage_Toast : MonoBehaviour
{
	private static TMessage_Toast FInstance = null;

	private Text Message_Text;
	private float FShow_Time;
	private Action FCallback;

	public static TMessage_Toast Instance
	{
		get
		{
			if (FInstance == null)
			{
				GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
				FInstance = THelper.GetChild_Component<TMessage_Toast>(canvas_gameobject, "Message_Toast", false);
			}
			return FInstance;
		}
	}

	public static void Off()
	{
		if (FInstance == null)
		{
			GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
			FInstance = THelper.GetChild_Component<TMessage_Toast>(canvas_gameobject, "Message_Toast", false);
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	private void Awake()
	{
		FInstance = this;
		Message_Text = THelper.GetChild_Component<Text>(gameObject, "Message_Text", true);
	}

	private void Update()
	{
		// The callback runs once per Show, because FShow_Time stays at or below zero after the
		// countdown ends. A Show with zero or negative seconds never hides by itself.
		if (FShow_Time > 0)
		{
			FShow_Time -= Time.deltaTime;
			if (FShow_Time <= 0)
			{
				gameObject.SetActive(false);
				if (FCallback != null) FCallback();
			}
		}
	}

	public void Show(string _message, Action _callback, float _seconds)
	{
		Message_Text.text = _message;
		FCallback = _callback;
		FShow_Time = _seconds;
		// Moving the toast to last sibling draws it above the Canvas's other children.
		transform.SetAsLastSibling();
		gameObject.SetActive(true);
	}
}
