/*
 * Reveals a puzzle picture: Show arms a delay, then Update turns the image from edge-on (90° about
 * X) to flat while growing its scale from zero to one over 0.25 s, firing a firework effect once
 * at its position. Setting sprite destroys the old sprite's texture first.
 */
using UnityEngine;
using UnityEngine.UI;

public class TPuzzlePng_Image : MonoBehaviour {
	private Image FSelf_Image ;
	private float FAction_Time0 = 0.25f;
	private float FDelay_Time ;
	private float FAction_Time1 ;
	private bool FDisplay_FX_Flag ;
	void Awake() {
		FSelf_Image = GetComponent<Image>();
	}
	// Use this for initialization
	void Start () {
	
	}
	public Sprite sprite {
		get{ return FSelf_Image.sprite ; }
		set{ 
			if( FSelf_Image.sprite != null && FSelf_Image.sprite.texture != null ){
				// Any other sprite built on this texture loses it too.
				DestroyImmediate( FSelf_Image.sprite.texture ) ;
			}
			FSelf_Image.sprite = value ;
		}
	}
	// Update is called once per frame
	void Update () {
		if( FDelay_Time > 0f ){
			FDelay_Time -= Time.deltaTime ;
			if( FDelay_Time < 0f )
				FDelay_Time = 0f;
			// Returning even on the frame the delay hits zero starts the flip one frame later.
			return ;
		}
		if( FAction_Time1 > 0f ){
			if( FDisplay_FX_Flag ){
				FDisplay_FX_Flag = false ;
				Vector3 VT = transform.position ;
				VT.z = 0f ;
				TFX_Camera.Instance.Diplay_Fire_Work(VT) ;
			}
			FAction_Time1 -= Time.deltaTime ;
			if( FAction_Time1 < 0f )
				FAction_Time1 = 0f;
			
			// With 0.1 s elapsed, Value = 1 - 0.15/0.25 = 0.4, so rotation is 54°.
			float Value = 1f-FAction_Time1/FAction_Time0 ;
			transform.localRotation = Quaternion.Euler(Mathf.Lerp(90f,0f,Value),0f,0f) ;
			transform.localScale = Vector3.one * Mathfx.easeInExpo(0f,1f,Value) ;
		}
	}
	public void Show( float _delay ){
		FDelay_Time = _delay ;
		FAction_Time1 = FAction_Time0 ;
		FDisplay_FX_Flag = true ;
		transform.localRotation = Quaternion.Euler(90f,0f,0f) ;
		transform.localScale = Vector3.zero ;
		gameObject.SetActive(true);
	}
	public void Hide(){
		gameObject.SetActive(false) ;
	}
}
