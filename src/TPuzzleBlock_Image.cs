using UnityEngine;
using UnityEngine.UI;

public class TPuzzleBlock_Image : MonoBehaviour {
	public Sprite[] State_Sprite_ary;
	private Image FSelf_Image ;
	void Awake() {
		FSelf_Image = GetComponent<Image>();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Out-of-range states are ignored and leave the current sprite showing.
	/// </summary>
	public void Display_State( int _state ){
		if( _state < 0 || _state >= State_Sprite_ary.Length )
			return ;
		FSelf_Image.sprite = State_Sprite_ary[_state] ;
	}
	public void Hide(){
		gameObject.SetActive(false) ;
	}
}
