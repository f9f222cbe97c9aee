/*
 * Keeps a reusable pool of sushi images under this object. Awake collects the images on direct
 * children, and Start hides them. Show reuses the first image whose GameObject is inactive, or
 * instantiates one from the prefab and adds it to the pool. It then forwards its arguments and
 * returns the image. ClearAll hides every pooled image for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class TPuzzleSushi_Plane : MonoBehaviour {
	
	public TPuzzleSushi_Image PuzzleSushi_Image_prefab;

	List<TPuzzleSushi_Image> FImage_List = new List<TPuzzleSushi_Image>();
	
	void Awake() {
		
		int _max = this.transform.childCount;
		Transform _t;
		TPuzzleSushi_Image _old;
		for (var i=0; i<_max; i++) {
			_t = this.transform.GetChild(i);
			_old = _t.GetComponent<TPuzzleSushi_Image>();
			if (_old != null) {
				FImage_List.Add(_old);
			}
		}
		
	}
	
	void Start () {
		TPuzzleSushi_Image m_Image;
		for (int i=0; i<FImage_List.Count; i++) {
			m_Image = FImage_List[i];
			m_Image.Hide();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public TPuzzleSushi_Image Show( int _type, Vector3 _pos0, Vector3 _scale0, Vector3 _pos1, Vector3 _scale1 ,bool _slice ) {
		
		TPuzzleSushi_Image _new_sushi = null;
		for (int i=0; i<FImage_List.Count; i++) {
			_new_sushi = FImage_List[i];
			// An image counts as free only when its own GameObject is inactive.
			if (_new_sushi.gameObject.activeSelf == false) {
				break;
			}else{
				// Reset so that a pass over only active images ends with null and a new image is
				// made.
				_new_sushi = null;
			}
		}
		
		if (_new_sushi == null) {
			_new_sushi = Instantiate(PuzzleSushi_Image_prefab);
			// Parented here and listed so that later Show and ClearAll calls include it.
			_new_sushi.transform.SetParent(this.transform);
			FImage_List.Add(_new_sushi);
		}
		
		_new_sushi.Show( _type, _pos0, _scale0, _pos1 , _scale1 ,_slice);
		return _new_sushi;
	}
	
	public void ClearAll() {
		TPuzzleSushi_Image m_Image;
		for (int i=0; i<FImage_List.Count; i++) {
			m_Image = FImage_List[i];
			m_Image.Hide();
		}
	}
	
}
