/*
 * Lays out 144 child png pieces as a 12 by 12 grid of 64-unit cells, run by hand from the context
 * menu.
 */
using UnityEngine;

public class TPuzzlePng_Plane : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	[ContextMenu("拼圖排序")]
	void Sort_Puzzle()
	{
		TPuzzlePng_Image m_Puzzle;
		int _x,_y;
		for(int i = 0;i < 144;i++){
			_x = i % 12;
			_y = i / 12;
			m_Puzzle = THelper.GetChild_Component<TPuzzlePng_Image> (gameObject, string.Format ("PuzzlePng ({0})", i), true);
			// Row 0 sits at the top, because y falls as the index grows.
			m_Puzzle.GetComponent<RectTransform>().anchoredPosition = new Vector2((_x-6) * 64f + 32f, (6 - _y) * 64f - 32f);
		}
	}
}
