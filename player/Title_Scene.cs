using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the title scene: builds the objects that the scripts look up, named as they
/// name them, and the prefabs that they load. Missing art is a blank placeholder.
/// </summary>
public static partial class Title_Scene
{
	static partial void Build_Clients(string _server_url);
	static partial void Build_Windows(GameObject _canvas);
	static partial void Build_Levels(GameObject _canvas);
	static partial void Build_Buttons(GameObject _canvas);
	static partial void Build_Results(GameObject _canvas);

	public static void Build(string _server_url)
	{
		Host.Load_Scene(() =>
		{
			Make(null, "Main Camera", typeof(Camera), typeof(AudioListener));
			GameObject _canvas = Make(null, "Canvas");
			Build_Clients(_server_url);
			Build_Windows(_canvas);
			Build_Levels(_canvas);
			Build_Buttons(_canvas);
			Build_Results(_canvas);
			// Last, so that the windows wake and start first.
			Make(null, "Title_Manger", typeof(TTitle_Manger)).GetComponent<TTitle_Manger>().Click_AudioClip = Clip("Click");
		});
	}

	/// <summary>A child of _parent (a root when null), active, with the components added in order.</summary>
	public static GameObject Make(GameObject _parent, string _name, params Type[] _components)
	{
		GameObject _o = new GameObject(_name);
		if (_parent != null) _o.transform.SetParent(_parent.transform, false);
		foreach (Type _type in _components) _o.AddComponent(_type);
		return _o;
	}

	/// <summary>_name with an Image and a Button, and a child _name + "_Text" with a Text.</summary>
	public static Button Make_Button(GameObject _parent, string _name)
	{
		GameObject _o = Make(_parent, _name, typeof(Image), typeof(Button));
		Make(_o, _name + "_Text", typeof(Text));
		return _o.GetComponent<Button>();
	}

	public static AudioClip Clip(string _name) { return AudioClip.Create(_name, 0, 1, 8000, false); }

	public static Sprite Blank_Sprite() { return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)); }
}
