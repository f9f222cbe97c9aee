/*
 * Shows a hint object with its Animation playing, then deactivates it after a countdown or at once
 * through Hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class TChef_Hints_Image : MonoBehaviour {
	public Sprite[] Frame_Sprite_ary;
	Animation FSelf_Animation;
	/// <summary>
	/// Seconds a hint stays visible after each Show.
	/// </summary>
	float FAction_Time0 = 3.0f;
	float FAction_Time1;

	void Awake() {
		FSelf_Animation = GetComponent<Animation>();
	}
	void Start() {
	}
	void Update() {
		// Zero means no countdown is running; calling Show again resets it to the full time.
		if ( 0.0f < FAction_Time1 ) {
			FAction_Time1 -= Time.deltaTime;
			if ( FAction_Time1 < 0.0f ) {
				FAction_Time1 = 0.0f;
				gameObject.SetActive( false );
			}
		}
	}
	public void Show() {
		// Active first: an animation on a hidden object does not play.
		gameObject.SetActive( true );
		FSelf_Animation.enabled = false;
		FSelf_Animation.enabled = true;
		FSelf_Animation.Play();
		FAction_Time1 = FAction_Time0;
	}
	public void Hide() {
		gameObject.SetActive( false );
	}
}
