// Host-only part of the Unity engine stand-in: the player and the tests build the scene and run frames
// through this class. It plays the engine's part: scene, prefabs, life cycle, frame loop, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float Frame_Time = 1f / 30f;

		private static List<GameObject> FRoots = new List<GameObject>();
		private static Dictionary<string, GameObject> FPrefabs = new Dictionary<string, GameObject>();
		private static List<Coroutine> FCoroutines = new List<Coroutine>();
		private static Dictionary<string, MethodInfo> FMethods = new Dictionary<string, MethodInfo>();
		private static bool FLoading;
		internal static HashSet<KeyCode> FKeys_Pending = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> FKeys_Down = new HashSet<KeyCode>();

		/// <summary>Plugins step here once a frame, after Update and the coroutines.</summary>
		public static event Action On_Frame;
		/// <summary>Where Debug.Log, sounds, music and opened addresses print.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static bool Quit_Requested;
		public static List<string> Opened_Urls = new List<string>();

		public static void Reset()
		{
			foreach (GameObject _root in FRoots.ToList()) Destroy_Tree(_root);
			FRoots.Clear();
			FPrefabs.Clear();
			FCoroutines.Clear();
			FKeys_Pending.Clear();
			FKeys_Down.Clear();
			On_Frame = null;
			Quit_Requested = false;
			Opened_Urls.Clear();
			PlayerPrefs.DeleteAll();
			Time.deltaTime = Time.time = Time.unscaledTime = 0;
		}

		/// <summary>Builds a scene as Unity loads one: every object first, then Awake for the active ones.</summary>
		public static void Load_Scene(Action _build)
		{
			FLoading = true;
			try { _build(); }
			finally { FLoading = false; }
			foreach (GameObject _root in FRoots.ToList()) Wake_Tree(_root);
		}

		/// <summary>A prefab root: out of the scene, it never wakes; Resources.Load(_path) returns it.</summary>
		public static GameObject New_Prefab(string _path, string _name)
		{
			GameObject _prefab = new GameObject(_name, false) { FPrefab = true };
			_prefab.Add(new RectTransform());
			FPrefabs[_path] = _prefab;
			return _prefab;
		}
		internal static GameObject Prefab(string _path)
		{
			GameObject _prefab;
			return FPrefabs.TryGetValue(_path, out _prefab) ? _prefab : null;
		}

		public static void Press_Key(KeyCode _key) { FKeys_Pending.Add(_key); }

		public static void Run_Frames(int _count) { for (int i = 0; i < _count; i++) Run_Frame(); }
		public static void Run_Seconds(float _seconds) { Run_Frames((int)Math.Ceiling(_seconds / Frame_Time - 0.001f)); }
		public static void Run_Frame()
		{
			// Every frame advances time, unscaled time and deltaTime by exactly Frame_Time, unlike
			// Unity, which measures each frame's real length.
			Time.deltaTime = Frame_Time;
			Time.time += Frame_Time;
			Time.unscaledTime += Frame_Time;
			FKeys_Down = FKeys_Pending;
			FKeys_Pending = new HashSet<KeyCode>();

			// A frame sends only Start and Update to behaviours, with no LateUpdate or
			// FixedUpdate, unlike Unity.
			List<MonoBehaviour> _behaviours = Scene_Components().OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour _b in _behaviours)
			{
				if (_b.FStarted || !_b.enabled || !_b.gameObject.activeInHierarchy) continue;
				_b.FStarted = true;
				Call(_b, "Start");
			}
			foreach (MonoBehaviour _b in _behaviours)
			{
				if (_b.FStarted && _b.enabled && !_b.FDestroyed && _b.gameObject.activeInHierarchy) Call(_b, "Update");
			}
			foreach (Coroutine _co in FCoroutines.ToList())
			{
				if (!_co.FOwner.gameObject.activeInHierarchy) { FCoroutines.Remove(_co); continue; }
				WWW _www = _co.FWait as WWW;
				// Any yield other than a WWW, WaitForSeconds included, resumes on the next frame,
				// unlike Unity, which waits out the seconds.
				if (_www != null ? _www.isDone : _co.FFrame < Time.frameCount) Step(_co);
			}
			if (On_Frame != null) On_Frame();
			Time.frameCount++;
			FKeys_Down.Clear();
		}

		internal static void Start_Coroutine(Coroutine _co)
		{
			FCoroutines.Add(_co);
			Step(_co);
		}
		// Runs the routine to its next yield; a yielded routine runs nested, as Unity's do.
		private static void Step(Coroutine _co)
		{
			while (_co.FStack.Count > 0)
			{
				bool _more;
				try { _more = _co.FStack.Peek().MoveNext(); }
				catch (Exception _e) { Report(_e); _more = false; _co.FStack.Clear(); }
				if (!_more) { _co.FStack.TryPop(out _); continue; }
				object _current = _co.FStack.Peek().Current;
				if (_current is IEnumerator) { _co.FStack.Push((IEnumerator)_current); continue; }
				_co.FWait = _current;
				_co.FFrame = Time.frameCount;
				return;
			}
			FCoroutines.Remove(_co);
		}

		internal static void Add_Root(GameObject _o)
		{
			if (_o.FPrefab || FRoots.Contains(_o)) return;
			_o.FIn_Scene = true;
			FRoots.Add(_o);
		}
		internal static void Remove_Root(GameObject _o)
		{
			FRoots.Remove(_o);
			_o.FIn_Scene = false;
		}

		internal static IEnumerable<GameObject> Scene_Objects()
		{
			List<GameObject> _list = new List<GameObject>();
			foreach (GameObject _root in FRoots.ToList()) Walk(_root, _list);
			return _list;
		}
		private static void Walk(GameObject _o, List<GameObject> _list)
		{
			if (!_o.FActive) return;
			_list.Add(_o);
			foreach (Transform _child in _o.transform.FChildren.ToList()) Walk(_child.gameObject, _list);
		}
		internal static IEnumerable<Component> Scene_Components() { return Scene_Objects().SelectMany(_o => _o.FComponents.ToList()); }

		internal static void Wake(Component _c)
		{
			if (FLoading || _c.FAwoken || !(_c is MonoBehaviour)) return;
			_c.FAwoken = true;
			Call(_c, "Awake");
		}
		internal static void Wake_Tree(GameObject _o)
		{
			if (FLoading || !_o.activeInHierarchy) return;
			foreach (Component _c in _o.FComponents.ToList()) Wake(_c);
			foreach (Transform _child in _o.transform.FChildren.ToList()) Wake_Tree(_child.gameObject);
		}

		internal static void Destroy_Tree(GameObject _o)
		{
			if (_o.FDestroyed) return;
			foreach (Transform _child in _o.transform.FChildren.ToList()) Destroy_Tree(_child.gameObject);
			foreach (Component _c in _o.FComponents.ToList())
			{
				if (_c.FAwoken) Call(_c, "OnDestroy");
				_c.FDestroyed = true;
			}
			FCoroutines.RemoveAll(_co => _co.FOwner.gameObject == (object)_o);
			if (_o.transform.FParent != null) _o.transform.FParent.FChildren.Remove(_o.transform);
			Remove_Root(_o);
			_o.FDestroyed = true;
		}

		/// <summary>Calls a message method (Awake, Start, Update, OnDestroy) if the behaviour has one.</summary>
		internal static void Call(Component _c, string _method)
		{
			Type _type = _c.GetType();
			string _key = _type.FullName + "." + _method;
			MethodInfo _info;
			if (!FMethods.TryGetValue(_key, out _info))
			{
				for (Type _t = _type; _t != null && _info == null; _t = _t.BaseType)
				{
					_info = _t.GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				FMethods[_key] = _info;
			}
			if (_info == null) return;
			try { _info.Invoke(_c, null); }
			catch (TargetInvocationException _e) { Report(_e.InnerException); }
		}
		// As in Unity, an exception in a script is logged and the frame goes on.
		private static void Report(Exception _e) { Output("Exception: " + _e); }

		/// <summary>Instantiate: copies the object tree with its components and their serialized fields.</summary>
		internal static Object Clone(Object _original)
		{
			GameObject _source = _original is Component ? ((Component)_original).gameObject : (GameObject)_original;
			Dictionary<object, object> _map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject _copy = Copy(_source, _map);
			_copy.name = _source.name + "(Clone)";
			foreach (KeyValuePair<object, object> _pair in _map.ToList())
			{
				if (_pair.Key is Component) Copy_Fields((Component)_pair.Key, (Component)_pair.Value, _map);
			}
			Add_Root(_copy);
			Wake_Tree(_copy);
			return _original is Component ? _copy.FComponents[_source.FComponents.IndexOf((Component)_original)] : _copy;
		}
		private static GameObject Copy(GameObject _source, Dictionary<object, object> _map)
		{
			GameObject _copy = new GameObject(_source.name, false) { FActive = _source.FActive };
			_map[_source] = _copy;
			foreach (Component _c in _source.FComponents) _map[_c] = _copy.Add((Component)Activator.CreateInstance(_c.GetType()));
			foreach (Transform _child in _source.transform.FChildren)
			{
				GameObject _child_copy = Copy(_child.gameObject, _map);
				_child_copy.transform.FParent = _copy.transform;
				_copy.transform.FChildren.Add(_child_copy.transform);
			}
			return _copy;
		}
		// Engine components copy their whole state; scripts copy their public and [SerializeField] fields.
		private static void Copy_Fields(Component _from, Component _to, Dictionary<object, object> _map)
		{
			for (Type _t = _from.GetType(); _t != typeof(Component); _t = _t.BaseType)
			{
				bool _engine = _t.Assembly == typeof(Host).Assembly;
				foreach (FieldInfo _f in _t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (_f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(_f.FieldType)) continue;
					if (!_engine && !_f.IsPublic && _f.GetCustomAttribute<SerializeField>() == null) continue;
					object _value = _f.GetValue(_from);
					object _mapped;
					if (_value != null && _map.TryGetValue(_value, out _mapped)) _value = _mapped;
					// The value is assigned by reference, so a list or other object field from
					// outside the tree is shared by original and copy, unlike Unity, which gives
					// the copy its own serialized lists and leaves fields of types it cannot
					// serialize at their initial value.
					_f.SetValue(_to, _value);
				}
			}
		}
	}
}
