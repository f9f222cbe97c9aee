using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows its object; while flash is on, the graphic on it blinks (full alpha for half a second,
/// faint for the next half).
/// </summary>
public class TFlash_Image : MonoBehaviour
{
	private Graphic FGraphic;
	private bool FFlash;

	void Awake()
	{
		FGraphic = GetComponent<Graphic>();
	}
	void Update()
	{
		if (FFlash) {
			FGraphic.color = THelper.SetColorAlhpa(FGraphic.color, (Time.time % 1f) < 0.5f ? 1f : 0.25f);
		}
	}
	public void Show(bool _flash)
	{
		FFlash = _flash;
		FGraphic.color = THelper.SetColorAlhpa(FGraphic.color, 1f);
		gameObject.SetActive(true);
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
