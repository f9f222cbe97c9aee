using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TLeaderBoard_Window the first ten players by stars, and the player's own rank.
/// </summary>
public class TLeaderBoard_Window : MonoBehaviour
{
	private static TLeaderBoard_Window FInstance;

	private Text Users_Text;
	private Text Owner_Rank_Text;
	private Button Close_Button;
	private Text Close_Button_Text;

	private Action FClose_callback;

	public static TLeaderBoard_Window Instance
	{
		get
		{
			if (FInstance == null)
			{
				GameObject _canvas = THelper.Get_GameObject("Canvas", true);
				FInstance = THelper.GetChild_Component<TLeaderBoard_Window>(_canvas, "LeaderBoard_Window", false);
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
			FInstance = THelper.GetChild_Component<TLeaderBoard_Window>(_canvas, "LeaderBoard_Window", false);
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	// Subscribed here rather than in Start: Start waits for the window's first active frame, which
	// comes after the first Show has already sent its request.
	void Awake()
	{
		TEventArgs.OnEventArgs += OnEventArgs;

		Users_Text = THelper.GetChild_Component<Text>(gameObject, "Users_Text", true);
		Owner_Rank_Text = THelper.GetChild_Component<Text>(gameObject, "Owner_Rank_Text", true);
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
		TEventArgs.OnEventArgs -= OnEventArgs;
		FInstance = null;
	}

	private void OnEventArgs(TEventArgs e)
	{
		switch (e.ID)
		{
		case TEventArgs.IDs.Ret_LeaderBoard_Data:
			// One line a player: rank, Id, stars.
			string _text = string.Empty;
			foreach (TLeaderBoard_User_Data _user in TLeaderBoard_Datas.Instance.Users)
			{
				_text += string.Format("{0}  {1}  {2}\n", THelper.Print_Rank(_user.Idx, true), _user.Id, _user.Star);
			}
			Users_Text.text = _text.TrimEnd('\n');
			Update_Owner_Rank();
			break;
		}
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
		Close_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(4);	// Close
		Users_Text.text = TText_Datas.Instance.Get_Menu_Text(36);	// Ranking...
		Update_Owner_Rank();
		// The list comes with Ret_LeaderBoard_Data.
		TTitle_Client.Instance.Req_LeaderBoard_Data();
		gameObject.SetActive(true);
	}

	// "Rank {0} / {1}" as on the levels window; "--" before the player's first star.
	private void Update_Owner_Rank()
	{
		TLeaderBoard_User_Data _owner = TLeaderBoard_Datas.Instance.Owner_LeaderBoard_User_Data;
		Owner_Rank_Text.text = string.Format(TText_Datas.Instance.Get_Menu_Text(22)
			, _owner == null ? "--" : THelper.Print_Rank(_owner.Idx, true)
			, TLeaderBoard_Datas.Instance.Total_CC);
	}
}
