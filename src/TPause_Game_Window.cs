using UnityEngine;

/// <summary>
/// TPause_Game_Window the play's pause window; the title scene only hides it and asks if it shows.
/// </summary>
public class TPause_Game_Window : MonoBehaviour
{
	private static TPause_Game_Window FInstance = null;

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
			FInstance = THelper.GetChild_Component<TPause_Game_Window>(canvas_gameobject, "Pause_Game_Window", false);
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	private void Awake()
	{
		FInstance = this;
	}
}
