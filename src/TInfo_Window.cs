using UnityEngine;

/// <summary>
/// TInfo_Window an information window; the title scene only hides it.
/// </summary>
public class TInfo_Window : MonoBehaviour
{
	private static TInfo_Window FInstance = null;

	public static void Off()
	{
		if (FInstance == null)
		{
			GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
			FInstance = THelper.GetChild_Component<TInfo_Window>(canvas_gameobject, "Info_Window", false);
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	private void Awake()
	{
		FInstance = this;
	}
}
