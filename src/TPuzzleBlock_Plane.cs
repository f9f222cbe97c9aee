/*
 * Arranges 144 child puzzle blocks into a 12 by 12 grid of 64-unit cells, run by hand from the
 * context menu.
 */
using UnityEngine;

public class TPuzzleBlock_Plane : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	[ContextMenu("拼圖排序")]
	void Sort_Puzzle()
	{
		TPuzzleBlock_Image m_Puzzle;
		int _x,_y;
		for(int i = 0;i < 144;i++){
			_x = i % 12;
			_y = i / 12;
			m_Puzzle = THelper.GetChild_Component<TPuzzleBlock_Image> (gameObject, string.Format ("PuzzleBlock ({0})", i), true);
			// Cells are centred on the origin: index 0 goes to (-352, 352) and index 143 to (352,
			// -352).
			m_Puzzle.GetComponent<RectTransform>().anchoredPosition = new Vector2((_x-6) * 64f + 32f, (6 - _y) * 64f - 32f);
			Debug.Log (_x+":"+_y);
		}
	}
}
