using UnityEngine;

/// <summary>
/// The "please wait" image of a window, shown while a server reply is awaited.
/// </summary>
public class TBusy_Image : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
