using UnityEngine;

/// <summary>
/// Placeholder behaviour with empty Start and Update, so attaching it adds no runtime effect.
/// </summary>
public class TSushi_Tetris_Image : MonoBehaviour 
{
	void Start() {

	}
	void Update() {
	
	}
} // class TSushi_Tetris_Image : MonoBehaviour 
