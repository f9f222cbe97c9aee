// Stand-in for the Unity engine (not rebuilt): objects, components, transforms and their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool FDestroyed;
		private string FName = string.Empty;

		public virtual string name { get { return FName; } set { FName = value; } }

		private static bool Is_Null(Object _o) { return ReferenceEquals(_o, null) || _o.FDestroyed; }
		public static implicit operator bool(Object _o) { return !Is_Null(_o); }
		public static bool operator ==(Object _a, Object _b)
		{
			if (Is_Null(_a) || Is_Null(_b)) return Is_Null(_a) && Is_Null(_b);
			return ReferenceEquals(_a, _b);
		}
		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }
		public override bool Equals(object _o) { return _o is Object && this == (Object)_o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T _original) where T : Object
		{
			return (T)Host.Clone(_original);
		}
		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
		public static Object FindObjectOfType(Type _type)
		{
			return FindObjectsOfType(_type).FirstOrDefault();
		}
		// The array's element type is _type, so the caller may cast it with `as X[]`.
		public static Object[] FindObjectsOfType(Type _type)
		{
			List<Component> _found = Host.Scene_Components().Where(_c => _type.IsInstanceOfType(_c)).ToList();
			Array _array = Array.CreateInstance(_type, _found.Count);
			for (int i = 0; i < _found.Count; i++) _array.SetValue(_found[i], i);
			return (Object[])_array;
		}
		public static void DestroyImmediate(Object _o)
		{
			if (Is_Null(_o)) return;
			if (_o is GameObject) Host.Destroy_Tree((GameObject)_o);
			else if (_o is Component) ((Component)_o).gameObject.Remove_Component((Component)_o);
			else _o.FDestroyed = true;
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> FComponents = new List<Component>();
		[NonSerialized] internal bool FActive = true;
		[NonSerialized] internal bool FPrefab;
		[NonSerialized] internal bool FIn_Scene;

		public GameObject() : this("New Game Object") { }
		public GameObject(string _name)
		{
			name = _name;
			// A new object gets a RectTransform; Unity's constructor adds a plain Transform.
			Add(new RectTransform());
			Host.Add_Root(this);
		}
		// Used by the host for copies and prefabs: not yet in the scene.
		internal GameObject(string _name, bool _in_scene)
		{
			name = _name;
			if (_in_scene) Host.Add_Root(this);
		}

		public Transform transform { get { return (Transform)FComponents[0]; } }
		public bool activeSelf { get { return FActive; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!FActive || FDestroyed) return false;
				Transform _parent = transform.parent;
				return _parent == null ? FIn_Scene : _parent.gameObject.activeInHierarchy;
			}
		}
		public void SetActive(bool _value)
		{
			if (FActive == _value) return;
			FActive = _value;
			// Deactivating calls nothing here; Unity sends OnDisable to the object's scripts.
			if (activeInHierarchy) Host.Wake_Tree(this);
		}

		internal Component Add(Component _c)
		{
			_c.FGameObject = this;
			FComponents.Add(_c);
			return _c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type _type)
		{
			Component _c = Add((Component)Activator.CreateInstance(_type));
			if (activeInHierarchy) Host.Wake(_c);
			return _c;
		}
		internal void Remove_Component(Component _c)
		{
			FComponents.Remove(_c);
			Host.Call(_c, "OnDestroy");
			_c.FDestroyed = true;
		}

		public T GetComponent<T>() { return FComponents.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool _include_inactive = false)
		{
			List<T> _list = new List<T>();
			Collect(_list, _include_inactive);
			return _list.ToArray();
		}
		internal void Collect<T>(List<T> _list, bool _include_inactive)
		{
			if (!_include_inactive && !activeInHierarchy) return;
			_list.AddRange(FComponents.OfType<T>());
			foreach (Transform _child in transform.FChildren.ToList()) _child.gameObject.Collect(_list, _include_inactive);
		}

		// Active objects only.
		public static GameObject Find(string _name)
		{
			// Only the name is compared; Unity also reads a name containing '/' as a path through
			// the hierarchy.
			return Host.Scene_Objects().FirstOrDefault(_o => _o.name == _name);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject FGameObject;
		[NonSerialized] internal bool FAwoken;
		[NonSerialized] internal bool FStarted;

		public GameObject gameObject { get { return FGameObject; } }
		public Transform transform { get { return FGameObject.transform; } }
		public override string name { get { return FGameObject.name; } set { FGameObject.name = value; } }
		public T GetComponent<T>() { return FGameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool _include_inactive = false) { return FGameObject.GetComponentsInChildren<T>(_include_inactive); }
	}

	public class Behaviour : Component
	{
		private bool FEnabled = true;
		/// <summary>
		/// Setting this calls no OnEnable or OnDisable, as Unity does.
		/// </summary>
		public bool enabled { get { return FEnabled; } set { FEnabled = value; } }
	}

	public class Coroutine
	{
		internal MonoBehaviour FOwner;
		internal Stack<IEnumerator> FStack = new Stack<IEnumerator>();
		internal object FWait;
		internal int FFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			Coroutine _co = new Coroutine { FOwner = this };
			_co.FStack.Push(_routine);
			Host.Start_Coroutine(_co);
			return _co;
		}
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform FParent;
		[NonSerialized] internal List<Transform> FChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return FParent; } }
		public int childCount { get { return FChildren.Count; } }
		public Transform GetChild(int _index) { return FChildren[_index]; }

		public Vector3 position
		{
			// The world position only adds the parents' offsets; Unity also applies each parent's
			// rotation and scale.
			get { return FParent == null ? localPosition : FParent.position + localPosition; }
			set { localPosition = FParent == null ? value : value - FParent.position; }
		}
		public Vector3 lossyScale
		{
			get { return FParent == null ? localScale : Vector3.Scale(FParent.lossyScale, localScale); }
		}

		public void SetParent(Transform _parent) { SetParent(_parent, true); }
		// Keeps the world position and scale unless told otherwise, as Unity does.
		public void SetParent(Transform _parent, bool _world_position_stays)
		{
			Vector3 _position = position;
			Vector3 _scale = lossyScale;
			bool _was_active = gameObject.activeInHierarchy;
			if (FParent != null) FParent.FChildren.Remove(this);
			else Host.Remove_Root(gameObject);
			FParent = _parent;
			if (_parent != null) _parent.FChildren.Add(this);
			else Host.Add_Root(gameObject);
			if (_world_position_stays)
			{
				position = _position;
				Vector3 _p = _parent == null ? Vector3.one : _parent.lossyScale;
				localScale = new Vector3(_p.x == 0 ? 0 : _scale.x / _p.x, _p.y == 0 ? 0 : _scale.y / _p.y, _p.z == 0 ? 0 : _scale.z / _p.z);
			}
			if (!_was_active && gameObject.activeInHierarchy) Host.Wake_Tree(gameObject);
		}
		public void SetAsLastSibling()
		{
			List<Transform> _list = FParent != null ? FParent.FChildren : null;
			if (_list == null) return;
			_list.Remove(this);
			_list.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		// The offsets of the corners from their anchors, as Unity derives them from the position, size and pivot.
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				Vector2 _delta = value - offsetMin;
				sizeDelta = sizeDelta - _delta;
				anchoredPosition = anchoredPosition + Vector2.Scale(_delta, Vector2.one - pivot);
			}
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 _delta = value - offsetMax;
				sizeDelta = sizeDelta + _delta;
				anchoredPosition = anchoredPosition + Vector2.Scale(_delta, pivot);
			}
		}
		public Rect rect
		{
			get
			{
				RectTransform _parent = FParent as RectTransform;
				Vector2 _parent_size = _parent != null ? _parent.rect.size : new Vector2(Screen.width, Screen.height);
				Vector2 _size = Vector2.Scale(_parent_size, anchorMax - anchorMin) + sizeDelta;
				return new Rect(-pivot.x * _size.x, -pivot.y * _size.y, _size.x, _size.y);
			}
		}
		public void GetWorldCorners(Vector3[] _corners)
		{
			Rect _r = rect;
			Vector3 _s = lossyScale;
			Vector3 _p = position;
			_corners[0] = _p + new Vector3(_r.xMin * _s.x, _r.yMin * _s.y);
			_corners[1] = _p + new Vector3(_r.xMin * _s.x, _r.yMax * _s.y);
			_corners[2] = _p + new Vector3(_r.xMax * _s.x, _r.yMax * _s.y);
			_corners[3] = _p + new Vector3(_r.xMax * _s.x, _r.yMin * _s.y);
		}
	}
}
