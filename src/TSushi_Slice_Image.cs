/*
 * Shows a two-part sushi slice: Show activates the object, picks each half's sprite by type,
 * restarts its Animation, places and scales it, and starts a one-second timer after which Update
 * hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TSushi_Slice_Image : MonoBehaviour {
	public Sprite[] Frame0_Sprite_ary;
	public Sprite[] Frame1_Sprite_ary;
	private Image Sushi_Slice_Image0 ;
	private Image Sushi_Slice_Image1 ;
	private Animation FSelf_Animation ;
	private float FMove_Time0 = 1f;
	private float FMove_Time1 ;
	void Awake(){
		Sushi_Slice_Image0 = THelper.GetChild_Component<Image>(gameObject,"Sushi_Slice_Image0",true);
		Sushi_Slice_Image1 = THelper.GetChild_Component<Image>(gameObject,"Sushi_Slice_Image1",true);
		FSelf_Animation = GetComponent<Animation>();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( FMove_Time1 > 0f ){
			FMove_Time1 -= Time.deltaTime ;
			if( FMove_Time1 < 0f ){
				FMove_Time1 = 0f ;
				gameObject.SetActive(false);
			}
		}
	}
	public void Show( int _type , Vector3 _vec , Vector3 _scale ){
		// Active first: an animation on a hidden object does not play.
		gameObject.SetActive(true);
		// A type out of range for either array leaves that half's previous sprite in place.
		if( _type >= 0 && _type < Frame0_Sprite_ary.Length ){
			Sushi_Slice_Image0.sprite = Frame0_Sprite_ary[_type] ;
		}
		if( _type >= 0 && _type < Frame1_Sprite_ary.Length ){
			Sushi_Slice_Image1.sprite = Frame1_Sprite_ary[_type] ;
		}
		
		FSelf_Animation.enabled = false ;
		FSelf_Animation.enabled = true ;
		FSelf_Animation.Play();
		
		transform.position = _vec ;
		transform.localScale = _scale ;
		
		// Calling Show again before the second is up restarts the full second.
		FMove_Time1 = FMove_Time0 ;
	}
	public void Hide(){
		gameObject.SetActive(false) ;
	}
}
