using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TPlay_Sushi_Window the play window: the level, its data, the hints and the play sounds. The
/// puzzle's play itself is not part of this project.
/// </summary>
public class TPlay_Sushi_Window : MonoBehaviour
{
	private static TPlay_Sushi_Window FInstance = null;

	// The level asked for (0: the first not yet passed) and, once fetched or loaded, its board.
	[HideInInspector]
	public int Level;
	[HideInInspector]
	public string Level_Data;

	[HideInInspector]
	public Button Hints_Button;
	[HideInInspector]
	public Text Hints_Button_Text;
	private Text Level_Text;
	private TSushi_Slice_Plane Sushi_Slice_Plane;

	public AudioClip GameOver_AudioClip;
	public AudioClip Put_Sushi_AudioClip;
	public AudioClip Swoosh_AudioClip;
	public AudioClip Sushi_Down_AudioClip;
	public AudioClip Star_AudioClip;
	public AudioClip Chef_Exultation_1_AudioClip;
	public AudioClip Chef_Exultation_3_AudioClip;
	public AudioClip FaderIn_AudioClip;

	public static TPlay_Sushi_Window Instance
	{
		get
		{
			if (FInstance == null)
			{
				GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
				FInstance = THelper.GetChild_Component<TPlay_Sushi_Window>(canvas_gameobject, "Play_Sushi_Window", false);
			}
			return FInstance;
		}
	}

	public static void Off()
	{
		if (FInstance == null)
		{
			GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
			FInstance = THelper.GetChild_Component<TPlay_Sushi_Window>(canvas_gameobject, "Play_Sushi_Window", false);
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	private void Awake()
	{
		FInstance = this;
		Hints_Button = THelper.GetChild_Component<Button>(gameObject, "Hints_Button", true);
		Hints_Button_Text = THelper.GetChild_Component<Text>(gameObject, "Hints_Button_Text", true);
		Level_Text = THelper.GetChild_Component<Text>(gameObject, "Level_Text", true);
		Sushi_Slice_Plane = THelper.GetChild_Component<TSushi_Slice_Plane>(gameObject, "Sushi_Slice_Plane", true);
	}

	// _load: Level_Data is a saved game rather than a fetched level; only the play reads it.
	public void Show(bool _load)
	{
		RectTransform rt = GetComponent<RectTransform>();
		rt.anchorMax = new Vector2(1f, 1f);
		rt.anchorMin = new Vector2(0f, 0f);
		rt.offsetMax = new Vector2(0, -THelper.AD_Height);
		rt.offsetMin = new Vector2(0, 0);
		rt.SetAsLastSibling();

		Level_Text.text = string.Format("{0}", Level);
		Hints_Button_Text.text = string.Format("{0}", TUsers.Instance.Hints);
		gameObject.SetActive(true);
	}

	// Whole seconds with the unit at rich-text size _size, e.g. "40<size=40>sec</size>"; with
	// _flag the hundredths too, e.g. "40.25<size=40>sec</size>".
	public string Print_Timer(float _time, int _size, bool _flag)
	{
		if (_flag)
		{
			return string.Format("{0}.{1:00}<size={2}>sec</size>", (int)_time, (int)(_time * 100) % 100, _size);
		}
		return string.Format("{0}<size={1}>sec</size>", (int)_time, _size);
	}

	// _flag belongs to the play, which is not part of this project.
	public void Show_Sushi_Slice(int _type, Vector3 _position, Vector3 _scale, bool _flag)
	{
		Sushi_Slice_Plane.Show(_type, _position, _scale);
	}
}
