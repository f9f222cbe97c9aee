/*
 * Shows an image file from the streaming assets folder on the Image and/or SpriteRenderer of the
 * same object. Start, or Set_FileName with a new name, runs a coroutine that loads the file
 * through WWW and builds a sprite. The coroutine then fades the tint from black to white over half
 * a second. Set_FileName with the current name only replays the fade. Is_ReadOK turns true once a
 * fade finishes and stays false after a failed load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

//==============================================================================
public class TStreamingAssets_Image : MonoBehaviour {

	//========================================================================
	// public 변수
	//========================================================================
	public string	FileName;

	//========================================================================
	// Private 변수
	//========================================================================
	private Image 	FSelf_Image = null;
	private SpriteRenderer	FSelf_SpriteRenderer = null;

	private bool 	FIs_ReadOK = false;
	/// <summary>
	/// Texture of the current file, owned here; it and the sprites built from it are destroyed when
	/// the next file loads.
	/// </summary>
	private Texture2D	FTexture = null;

	//========================================================================
	// 변수 접근 Property
	//========================================================================
	public bool Is_ReadOK {
		get {
			return FIs_ReadOK;
		}
	}

	//========================================================================
	// 초기화
	//========================================================================
    void Awake()
    {
		FSelf_Image = GetComponent<Image>();
		FSelf_SpriteRenderer	= GetComponent<SpriteRenderer>();
    }

    // Use this for initialization
    void Start()
    {
		FIs_ReadOK = false;

		// With no file name, nothing loads, the tint is left alone and Is_ReadOK stays false.
		if ( ! string.IsNullOrEmpty(FileName) ) {
			if ( FSelf_Image != null ) {
				FSelf_Image.color = Color.black;
			}
			if ( FSelf_SpriteRenderer != null ) {
				FSelf_SpriteRenderer.color = Color.black;
			}

			StartCoroutine(OnCoroutine_ReadFromCatch());
		}
    }

    //========================================================================
	// Event 처리
	//========================================================================
    // Update is called once per frame
    void Update()
    {
    }

    //----------------------------------
    public void Set_FileName(string _filename)
    {
    	FIs_ReadOK = false;
		if ( FSelf_Image != null ) {
			FSelf_Image.color = Color.black;
		}
		if ( FSelf_SpriteRenderer != null ) {
			FSelf_SpriteRenderer.color = Color.black;
		}

    	// Same name: the loaded sprite is kept and only faded in again from black.
    	if ( FileName == _filename ) {
    		// 페이드인
			StartCoroutine(OnCoroutine_FaderIn());
    	} else {
			FileName	= _filename;
			if ( FSelf_Image != null ) {
				FSelf_Image.color = Color.black;
			}
			if ( FSelf_SpriteRenderer != null ) {
				FSelf_SpriteRenderer.color = Color.black;
			}

			StartCoroutine(OnCoroutine_ReadFromCatch());
		}
  	}
   	private IEnumerator OnCoroutine_FaderIn() {
		float _t0 = Time.unscaledTime;
		float _t;
		while (true)
		{
			_t = Time.unscaledTime - _t0;
			// _t is clamped at 0.5 and doubled as the blend factor, so 0.25 s gives mid grey and
			// 0.5 s gives full white. The loop breaks only after the white frame has been drawn.
			if ( _t > 0.5f) {
				_t = 0.5f;
			}

			if (FSelf_Image != null) {
				FSelf_Image.color = Color.Lerp(Color.black, Color.white, _t * 2);
			}
			if (FSelf_SpriteRenderer != null) {
				FSelf_SpriteRenderer.color = Color.Lerp(Color.black, Color.white, _t * 2);
			}

			yield return new WaitForEndOfFrame();

			if (_t >= 0.5f) {
				break;
			}
		}
		FIs_ReadOK	= true;
   	}
    private IEnumerator OnCoroutine_ReadFromCatch()
    {
		// Backslashes become slashes so the path works as a URL.
		string _filename = FileName.Replace('\\', '/');
		string _url = Application.streamingAssetsPath + "/" + _filename;
		if ( Application.platform != RuntimePlatform.Android)
	    {
	        _url = "file://" + Application.streamingAssetsPath + "/" + _filename;
	    }

		Debug.Log(_url);
		WWW www = new WWW(_url);
		yield return www;
		if (www.error == null)
		{
			Texture2D _texture = www.texture;
			// The last file's texture and sprites go when the next file's take their place.
			if ( FTexture != null ) {
				if ( FSelf_Image != null ) DestroyImmediate( FSelf_Image.sprite );
				if ( FSelf_SpriteRenderer != null ) DestroyImmediate( FSelf_SpriteRenderer.sprite );
				DestroyImmediate( FTexture );
			}
			FTexture = _texture;
			if ( FSelf_Image != null ) {
				FSelf_Image.sprite = Sprite.Create(_texture, new Rect(0, 0, _texture.width, _texture.height), new Vector2(0.5f, 0.5f));
			}
			if ( FSelf_SpriteRenderer != null ) {
				FSelf_SpriteRenderer.sprite = Sprite.Create(_texture, new Rect(0, 0, _texture.width, _texture.height), new Vector2(0.5f, 0.5f));
			}
			// Starts black so the new sprite fades in rather than popping in.
			if ( FSelf_Image != null ) {
				FSelf_Image.color = Color.black;
			}
			if ( FSelf_SpriteRenderer != null ) {
				FSelf_SpriteRenderer.color = Color.black;
			}

			// 대기
			yield return new WaitForEndOfFrame();
			// Three frames pass before the fade begins.
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();

			float _t0 = Time.unscaledTime;
			float _t;
			while (true)
			{
				_t = Time.unscaledTime - _t0;
				if ( _t > 0.5f) {
					_t = 0.5f;
				}

				if (FSelf_Image != null) {
					FSelf_Image.color = Color.Lerp(Color.black, Color.white, _t * 2);
				}
				if (FSelf_SpriteRenderer != null) {
					FSelf_SpriteRenderer.color = Color.Lerp(Color.black, Color.white, _t * 2);
				}

				yield return new WaitForEndOfFrame();

				if (_t >= 0.5f) {
					break;
				}
			}
			FIs_ReadOK	= true;
		} else {
			// On error both sprites are cleared and Is_ReadOK stays false; FTexture still holds
			// the previous texture.
			if ( FSelf_Image != null ) {
				FSelf_Image.sprite = null;
			}
			if ( FSelf_SpriteRenderer != null ) {
				FSelf_SpriteRenderer.sprite = null;
			}
		}
    }
}
