/*
 * Animates one sushi image. Show sets its sprite by type and slides it to a target position and
 * scale over 0.1 s, then either hands off to the window's slice display and hides, or plays the
 * put-down sound. FaderOut, after a delay, fades it out over 0.25 s while rescaling it. A pending
 * delay also pauses the slide.
 */
using UnityEngine;
using UnityEngine.UI;

public class TPuzzleSushi_Image : MonoBehaviour {
	public Sprite[] Type_Sprite_ary;
	private Image FSelf_Image ;
	private float FMove_Time0 = 0.1f;
	private float FAction_Time0 = 0.25f;
	
	private Vector3 FFrom_Pos ;
	private Vector3 FFrom_Scalse ;
	private Vector3 FTo_Pos ;
	private Vector3 FTo_Scalse ;
	private float FMove_Time1 ;
	private bool FSlice_Flag ;
	private int FType ;
	private float FDelay_Time ;
	private float FAction_Time1 ;
	private bool FDisplay_FX_Flag ;
	void Awake() {
		FSelf_Image = GetComponent<Image>();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( FDelay_Time > 0f ){
			FDelay_Time -= Time.deltaTime ;
			if( FDelay_Time < 0f )
				FDelay_Time = 0f;
			return ;
		}
		if( FAction_Time1 > 0f ){
			if( FDisplay_FX_Flag ){
				FDisplay_FX_Flag = false ;
				Vector3 VT = transform.position ;
				VT.z = 0f ;
				// Integer Random.Range excludes its upper bound, so 0 comes up one time in three.
				if( Random.Range(0,3)==0 )
				TFX_Camera.Instance.Display_PickItem(VT) ;
			}
			FAction_Time1 -= Time.deltaTime ;
			if( FAction_Time1 < 0f )
				FAction_Time1 = 0f;
			
			float Value = 1f-FAction_Time1/FAction_Time0 ;
			transform.localScale = Vector3.one * Mathfx.easeOutBack(1f,1.5f,Value) ;
			// Alpha is 1 - Value, so at Value 0.4 alpha is 0.6 and at 1 the image is invisible.
			FSelf_Image.color = new Color( 1f,1f,1f,1f-Value ) ;
		}
		if( FMove_Time1 > 0f ){
			FMove_Time1 -= Time.deltaTime ;
			if( FMove_Time1 < 0f )
				FMove_Time1 = 0f;
			
			float Value = 1f-FMove_Time1/FMove_Time0 ;
			transform.position = Vector3.Lerp(FFrom_Pos,FTo_Pos,Value) ;
			// This runs after the fade step, so when both are active this scale wins for that
			// frame.
			transform.localScale = Vector3.Lerp(FFrom_Scalse,FTo_Scalse,Value) ;
			// The clamp makes this exact zero test true on the final frame only, since the outer
			// test then fails.
			if( FMove_Time1 == 0f ){
				if( FSlice_Flag ){
					TPlay_Sushi_Window.Instance.Show_Sushi_Slice(FType,transform.position,transform.localScale,true);
					gameObject.SetActive(false) ;
				}
				else{
					THelper.PlaySound(TPlay_Sushi_Window.Instance.Put_Sushi_AudioClip);
				}
			}
		}
	}
	public int Type { get { return FType ; } }
	public void Show( int _type , Vector3 _pos0 , Vector3 _scale0 ,Vector2 _pos1 , Vector3 _scale1, bool _slice ){
		if( _type < 0 || _type >= Type_Sprite_ary.Length )
			return ;
		
		FType = _type ;
		FSelf_Image.sprite = Type_Sprite_ary[_type] ;
		
		transform.position = _pos0 ;
		transform.localScale = _scale0 ;
		
		FFrom_Pos = _pos0 ;
		FFrom_Scalse = _scale0 ;
		// _pos1 is a Vector2, so the target always has z = 0.
		FTo_Pos = _pos1 ;
		FTo_Scalse = _scale1 ;
		
		FMove_Time1 = FMove_Time0 ;
		FSlice_Flag = _slice ;
		FSelf_Image.color = new Color( 1f,1f,1f,1f ) ;
		gameObject.SetActive(true);
	}
	public void FaderOut( float _delay ){
		FDelay_Time = _delay ;
		FAction_Time1 = FAction_Time0 ;
		FDisplay_FX_Flag = true ;
		
		FSelf_Image.color = new Color( 1f,1f,1f,1f ) ;
		gameObject.SetActive(true);
	}
	
	public void Hide(){
		gameObject.SetActive(false) ;
	}
}
