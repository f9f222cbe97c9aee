/*
 * Shows the owner's Id in a window that fills its parent except a band of THelper.AD_Height at the
 * top. Instance and Off find the window by name under the Canvas when it is not cached. OnDestroy
 * clears the cache so a rebuilt scene is looked up again. Awake fetches the texts and button by
 * name and wires Close to play the click sound and hide.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TExChange_Accout_Window shows the account's Id, the one the server keeps the progress under.
/// </summary>
public class TExChange_Accout_Window : MonoBehaviour
{
	private static TExChange_Accout_Window FInstance;

	private Text Id_Text;
	private Button Close_Button;
	private Text Close_Button_Text;

	public static TExChange_Accout_Window Instance
	{
		get
		{
			// After OnDestroy clears FInstance, the next call looks the window up again.
			if (FInstance == null)
			{
				GameObject _canvas = THelper.Get_GameObject("Canvas", true);
				FInstance = THelper.GetChild_Component<TExChange_Accout_Window>(_canvas, "ExChange_Accout_Window", false);
			}
			return FInstance;
		}
	}
	public static void Off()
	{
		if (FInstance == null)
		{
			GameObject _canvas = THelper.Get_GameObject("Canvas", true);
			FInstance = THelper.GetChild_Component<TExChange_Accout_Window>(_canvas, "ExChange_Accout_Window", false);
			// Off returns without effect when the window is absent.
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	void Awake()
	{
		// The child names here match those Title_Scene builds: Id_Text, Close_Button and
		// Close_Button_Text.
		Id_Text = THelper.GetChild_Component<Text>(gameObject, "Id_Text", true);
		Close_Button = THelper.GetChild_Component<Button>(gameObject, "Close_Button", true);
		Close_Button_Text = THelper.GetChild_Component<Text>(gameObject, "Close_Button_Text", true);
		Close_Button.onClick.AddListener(delegate()
		{
			// The click clip comes from TTitle_Manger, so that object must exist when Close is
			// pressed.
			THelper.PlaySound(TTitle_Manger.Instance.Click_AudioClip);
			Hide();
		});
	}

	void OnDestroy()
	{
		FInstance = null;
	}

	public void Show()
	{
		RectTransform _rectTransform = GetComponent<RectTransform>();
		_rectTransform.anchorMax = new Vector2(1, 1);
		_rectTransform.anchorMin = new Vector2(0, 0);
		// The negative top offset leaves a strip AD_Height tall uncovered at the top.
		_rectTransform.offsetMax = new Vector2(0, -THelper.AD_Height);
		_rectTransform.offsetMin = new Vector2(0, 0);
		_rectTransform.SetAsLastSibling();

		// The Id is read on every Show, so it follows the current owner from the latest login.
		Id_Text.text = TUsers.Instance.Owner.Id;
		Close_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(4);	// Close
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
