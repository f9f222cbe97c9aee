/*
 * Keeps one busy cover. Instance and Off find it by name under the Canvas when it is not yet
 * known, and Awake records it as well. Show stretches it over the whole parent, with zero offsets,
 * and makes it the last sibling so it draws above the other windows. Off does nothing when no such
 * child exists.
 */
using UnityEngine;

/// <summary>
/// TBusy_Window covers the screen while a server reply is awaited.
/// </summary>
public class TBusy_Window : MonoBehaviour
{
	private static TBusy_Window FInstance = null;

	public static TBusy_Window Instance
	{
		get
		{
			// The lookup happens only until an instance is known; after that the cached one is
			// returned.
			if (FInstance == null)
			{
				GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
				FInstance = THelper.GetChild_Component<TBusy_Window>(canvas_gameobject, "Busy_Window", false);
			}
			return FInstance;
		}
	}

	public static void Off()
	{
		if (FInstance == null)
		{
			GameObject canvas_gameobject = THelper.Get_GameObject("Canvas");
			FInstance = THelper.GetChild_Component<TBusy_Window>(canvas_gameobject, "Busy_Window", false);
			// With no Busy_Window under the Canvas, Off returns quietly.
			if (FInstance == null) return;
		}
		FInstance.gameObject.SetActive(false);
	}

	private void Awake()
	{
		FInstance = this;
	}

	public void Show()
	{
		RectTransform rt = GetComponent<RectTransform>();
		rt.anchorMax = new Vector2(1f, 1f);
		rt.anchorMin = new Vector2(0f, 0f);
		rt.offsetMax = new Vector2(0, 0);
		rt.offsetMin = new Vector2(0, 0);
		// Last sibling means drawn last, so the cover lies above windows shown earlier.
		rt.SetAsLastSibling();
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
