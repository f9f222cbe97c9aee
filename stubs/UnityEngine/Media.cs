// Stand-in for the Unity engine (not rebuilt): sound, cameras, animation, images and WWW. Nothing is drawn or
// heard: what plays prints through Host.Output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public static AudioClip Create(string _name, int _length_samples, int _channels, int _frequency, bool _stream)
		{
			// Only the name is kept; Unity's clip also records its samples, channels and
			// frequency.
			return new AudioClip { name = _name };
		}
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public void PlayOneShot(AudioClip _clip, float _volume = 1) { Host.Output("sound: " + _clip.name); }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				// The camera is found by the object name "Main Camera"; Unity looks for an enabled
				// camera tagged MainCamera.
				GameObject _o = GameObject.Find("Main Camera");
				return _o != null ? _o.GetComponent<Camera>() : null;
			}
		}
	}

	public class Animation : Behaviour
	{
		// As in Unity, an animation on an inactive object does not play.
		public bool Play()
		{
			if (!gameObject.activeInHierarchy) return false;
			Host.Output("animation: " + name);
			return true;
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int _width, int _height) { width = _width; height = _height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot)
		{
			return new Sprite { texture = _texture, rect = _rect, name = _texture.name };
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class WaitForEndOfFrame { }

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> FFields = new List<KeyValuePair<string, string>>();
		public void AddField(string _name, string _value) { FFields.Add(new KeyValuePair<string, string>(_name, _value)); }
		public void AddField(string _name, int _value) { AddField(_name, _value.ToString()); }
	}

	/// <summary>file:// reads the file at once; http:// sends a GET, or a POST with the form, without blocking the frames.</summary>
	public class WWW
	{
		private static HttpClient FClient = new HttpClient();
		private Task FTask;
		private byte[] FBytes;
		private string FError;

		public WWW(string _url) : this(_url, null) { }
		public WWW(string _url, WWWForm _form)
		{
			url = _url;
			if (_url.StartsWith("file://"))
			{
				try { FBytes = File.ReadAllBytes(_url.Substring(7)); }
				catch (Exception _e) { FError = _e.Message; }
				return;
			}
			FTask = Send(_url, _form);
		}
		private async Task Send(string _url, WWWForm _form)
		{
			try
			{
				HttpResponseMessage _reply = _form == null ? await FClient.GetAsync(_url)
					: await FClient.PostAsync(_url, new FormUrlEncodedContent(_form.FFields));
				FBytes = await _reply.Content.ReadAsByteArrayAsync();
				if (!_reply.IsSuccessStatusCode) FError = (int)_reply.StatusCode + " " + _reply.ReasonPhrase;
			}
			catch (Exception _e) { FError = _e.Message; }
		}

		public string url { get; private set; }
		public bool isDone { get { return FTask == null || FTask.IsCompleted; } }
		public string error { get { return isDone ? FError : null; } }
		public string text { get { return !isDone || FBytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(FBytes); } }
		public Texture2D texture
		{
			get
			{
				ImageResult _image = ImageResult.FromMemory(FBytes, ColorComponents.RedGreenBlueAlpha);
				return new Texture2D(_image.Width, _image.Height) { name = Path.GetFileName(url) };
			}
		}
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>An ad service is not rebuilt: Unity's ads are not supported on a desktop player.</summary>
	public static class Advertisement
	{
		public static bool isSupported { get { return false; } }
		public static bool isInitialized { get; private set; }
		public static void Initialize(string _game_id, bool _test_mode) { isInitialized = true; }
	}

	public enum ShowResult { Failed, Skipped, Finished }
}
