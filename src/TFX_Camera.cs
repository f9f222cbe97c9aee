using UnityEngine;

/// <summary>
/// TFX_Camera the effects over the screen (a root object, not under the canvas): confetti while
/// on, a firework or a pick sparkle at a position for a moment.
/// </summary>
public class TFX_Camera : MonoBehaviour
{
	private static TFX_Camera FInstance = null;

	private GameObject Confetti_FX;
	private GameObject Fire_Work_FX;
	private GameObject PickItem_FX;
	private float FFire_Work_Time;
	private float FPickItem_Time;

	public static TFX_Camera Instance
	{
		get
		{
			if (FInstance == null)
			{
				FInstance = THelper.Get_Component<TFX_Camera>("FX_Camera", false);
			}
			return FInstance;
		}
	}

	public static void Off()
	{
		if (FInstance == null)
		{
			FInstance = THelper.Get_Component<TFX_Camera>("FX_Camera", false);
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	private void Awake()
	{
		FInstance = this;
		Confetti_FX = THelper.GetChild_GameObject(gameObject, "Confetti_FX", true);
		Fire_Work_FX = THelper.GetChild_GameObject(gameObject, "Fire_Work_FX", true);
		PickItem_FX = THelper.GetChild_GameObject(gameObject, "PickItem_FX", true);
		Confetti_FX.SetActive(false);
		Fire_Work_FX.SetActive(false);
		PickItem_FX.SetActive(false);
	}

	private void Update()
	{
		FFire_Work_Time = Count_Down(Fire_Work_FX, FFire_Work_Time);
		FPickItem_Time = Count_Down(PickItem_FX, FPickItem_Time);
	}

	// Hides the effect when its time runs out.
	private float Count_Down(GameObject _fx, float _time)
	{
		if (_time <= 0) return 0;
		_time -= Time.deltaTime;
		if (_time <= 0) _fx.SetActive(false);
		return _time;
	}

	public void Display_Confetti_FX(bool _on)
	{
		Confetti_FX.SetActive(_on);
		gameObject.SetActive(true);
	}

	public void Diplay_Fire_Work(Vector3 _position)
	{
		FFire_Work_Time = Display(Fire_Work_FX, _position);
	}

	public void Display_PickItem(Vector3 _position)
	{
		FPickItem_Time = Display(PickItem_FX, _position);
	}

	// Shows the effect at the position for a second.
	private float Display(GameObject _fx, Vector3 _position)
	{
		_fx.transform.position = _position;
		_fx.SetActive(true);
		gameObject.SetActive(true);
		return 1f;
	}
}
