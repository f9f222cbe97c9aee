// Stand-in for the Unity engine (not rebuilt): time, input, screen, settings, application and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		// True for the one frame after the host presses the key.
		public static bool GetKeyDown(KeyCode _key) { return Host.FKeys_Down.Contains(_key); }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1080;
		public static int height { get; internal set; } = 1920;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class SystemInfo
	{
		// Stable on one machine.
		public static string deviceUniqueIdentifier
		{
			get { return THash(Environment.MachineName + "/" + Environment.UserName); }
		}
		private static string THash(string _text)
		{
			using (var _md5 = System.Security.Cryptography.MD5.Create())
				return string.Concat(_md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(_text)).Select(_b => _b.ToString("x2")));
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> FValues = new Dictionary<string, object>();
		public static bool HasKey(string _key) { return FValues.ContainsKey(_key); }
		public static void DeleteAll() { FValues.Clear(); }
		public static void Save() { }
		public static int GetInt(string _key, int _default = 0) { object _v; return FValues.TryGetValue(_key, out _v) && _v is int ? (int)_v : _default; }
		public static void SetInt(string _key, int _value) { FValues[_key] = _value; }
		public static float GetFloat(string _key, float _default = 0) { object _v; return FValues.TryGetValue(_key, out _v) && _v is float ? (float)_v : _default; }
		public static void SetFloat(string _key, float _value) { FValues[_key] = _value; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum SystemLanguage { ChineseSimplified = 40, ChineseTraditional = 41, English = 10, Unknown = 43 }

	/// <summary>A desktop player.</summary>
	public static class Application
	{
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Fixed values; Unity reports the platform and operating system language that are actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static int targetFrameRate { get; set; }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static string temporaryCachePath { get { return Path.Combine(Path.GetTempPath(), "puzzle_player_cache"); } }
		public static void OpenURL(string _url)
		{
			Host.Opened_Urls.Add(_url);
			Host.Output("open url: " + _url);
		}
		public static void Quit()
		{
			Host.Quit_Requested = true;
			Host.Output("quit");
		}
	}

	public static class Debug
	{
		public static void Log(object _message) { Host.Output("log: " + _message); }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string _text) { text = _text; }
	}

	/// <summary>Prefabs that the host registered, else files under src/Resources (the path without its extension).</summary>
	public static class Resources
	{
		public static T Load<T>(string _path) where T : Object
		{
			GameObject _prefab = Host.Prefab(_path);
			if (_prefab != null) return _prefab is T ? (T)(Object)_prefab : _prefab.GetComponent<T>();
			string _dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(_path));
			string _file = Directory.Exists(_dir) ? Directory.GetFiles(_dir, Path.GetFileName(_path) + ".*").FirstOrDefault() : null;
			if (_file == null) return null;
			if (typeof(T) == typeof(TextAsset)) return (T)(Object)new TextAsset(File.ReadAllText(_file)) { name = Path.GetFileName(_path) };
			// The audio file is found but not read: only its name reaches the clip. Any type but
			// text or audio gives null.
			if (typeof(T) == typeof(AudioClip)) return (T)(Object)AudioClip.Create(Path.GetFileName(_path), 0, 1, 8000, false);
			return null;
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string _name) { } }

	public static class ColorUtility
	{
		// Reads "#RRGGBB" or "#RRGGBBAA".
		public static bool TryParseHtmlString(string _text, out Color _color)
		{
			_color = Color.white;
			// "#RGB", "#RGBA" and colour names are refused here; Unity accepts them.
			if (string.IsNullOrEmpty(_text) || _text[0] != '#' || (_text.Length != 7 && _text.Length != 9)) return false;
			uint _v;
			if (!uint.TryParse(_text.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out _v)) return false;
			if (_text.Length == 7) _v = (_v << 8) | 0xff;
			_color = new Color32((byte)(_v >> 24), (byte)(_v >> 16), (byte)(_v >> 8), (byte)_v);
			return true;
		}
	}

	public static class RectTransformUtility
	{
		// The canvas is a screen overlay: world points are screen points.
		public static Vector2 WorldToScreenPoint(Camera _camera, Vector3 _point) { return new Vector2(_point.x, _point.y); }
	}
}
