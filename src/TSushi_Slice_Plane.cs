/*
 * Pools sushi slice images under this object. Awake gathers the images on direct children, and
 * Start hides them. Show reuses the first image with an inactive GameObject, or instantiates and
 * adds one from the prefab. It then passes on type, position and scale, returning nothing.
 * ClearAll hides every pooled image.
 */
using UnityEngine;
using System.Collections.Generic;

public class TSushi_Slice_Plane : MonoBehaviour {
	
	public TSushi_Slice_Image Sushi_Slice_Image_prefab;
	
	List<TSushi_Slice_Image> FImage_List = new List<TSushi_Slice_Image>();
	
	void Awake() {
		
		int _max = this.transform.childCount;
		Transform _t;
		TSushi_Slice_Image _old;
		for (var i=0; i<_max; i++) {
			_t = this.transform.GetChild(i);
			_old = _t.GetComponent<TSushi_Slice_Image>();
			if (_old != null) {
				FImage_List.Add(_old);
			}
		}
		
	}
	
	void Start () {
		TSushi_Slice_Image m_Image;
		for (int i=0; i<FImage_List.Count; i++) {
			m_Image = FImage_List[i];
			m_Image.Hide();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Show( int _type, Vector3 _vec, Vector3 _scale  ) {
		
		TSushi_Slice_Image _new_sushi = null;
		for (int i=0; i<FImage_List.Count; i++) {
			_new_sushi = FImage_List[i];
			if (_new_sushi.gameObject.activeSelf == false) {
				break;
			}else{
				// Cleared so that, when every image is active, the result stays null and a new one
				// is created.
				_new_sushi = null;
			}
		}
		
		if (_new_sushi == null) {
			_new_sushi = Instantiate(Sushi_Slice_Image_prefab);
			_new_sushi.transform.SetParent(this.transform);
			FImage_List.Add(_new_sushi);
		}
		
		_new_sushi.Show( _type, _vec, _scale );
	}
	
	public void ClearAll() {
		TSushi_Slice_Image m_Image;
		for (int i=0; i<FImage_List.Count; i++) {
			m_Image = FImage_List[i];
			m_Image.Hide();
		}
	}
	
}
