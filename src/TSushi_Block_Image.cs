/*
 * Caches its Image and RectTransform in Awake and records a pressed state by tint: gray means down
 * and white means up.
 */
using UnityEngine;
using UnityEngine.UI;

public class TSushi_Block_Image : MonoBehaviour {
	
	RectTransform FSelf_RectTransform;
	public  RectTransform rectTransform{ get{return FSelf_RectTransform;} }
	
	Image FSelf_Image;
	
	void Awake() {
		FSelf_RectTransform = GetComponent<RectTransform>();
		FSelf_Image = GetComponent<Image>();
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public bool IsDown() {
		// This is an exact colour match, so any tint other than gray reads as not down.
		return FSelf_Image.color == Color.gray;
	}
	
	public void Disp_Down() {
		FSelf_Image.color = Color.gray;
	}
	
	public void Disp_Up() {
		FSelf_Image.color = UnityEngine.Color.white;
	}
	
}
