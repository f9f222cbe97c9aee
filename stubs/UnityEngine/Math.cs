// Stand-in for the Unity engine (not rebuilt): the value types and math helpers that the game calls.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float _x, float _y) { x = _x; y = _y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static Vector2 Scale(Vector2 _a, Vector2 _b) { return new Vector2(_a.x * _b.x, _a.y * _b.y); }
		public static Vector2 operator +(Vector2 _a, Vector2 _b) { return new Vector2(_a.x + _b.x, _a.y + _b.y); }
		public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }
		public static Vector2 operator *(Vector2 _a, float _f) { return new Vector2(_a.x * _f, _a.y * _f); }
		public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0); }
		public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
		public override string ToString() { return string.Format("({0:0.0}, {1:0.0})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float _x, float _y, float _z = 0) { x = _x; y = _y; z = _z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t)
		{
			_t = Mathf.Clamp01(_t);
			return _a + (_b - _a) * _t;
		}
		public static Vector3 Scale(Vector3 _a, Vector3 _b) { return new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z); }
		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator *(Vector3 _a, float _f) { return new Vector3(_a.x * _f, _a.y * _f, _a.z * _f); }
		public static Vector3 operator *(float _f, Vector3 _a) { return _a * _f; }
		public static bool operator ==(Vector3 _a, Vector3 _b) { return (_a - _b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 _a, Vector3 _b) { return !(_a == _b); }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public override bool Equals(object _o) { return _o is Vector3 && this == (Vector3)_o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	public struct Quaternion
	{
		// Kept as Euler angles: nothing here composes rotations.
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float _x, float _y, float _z) { return new Quaternion { eulerAngles = new Vector3(_x, _y, _z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float _r, float _g, float _b, float _a = 1) { r = _r; g = _g; b = _b; a = _a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color Lerp(Color _a, Color _b, float _t)
		{
			_t = Mathf.Clamp01(_t);
			return new Color(_a.r + (_b.r - _a.r) * _t, _a.g + (_b.g - _a.g) * _t, _a.b + (_b.b - _a.b) * _t, _a.a + (_b.a - _a.a) * _t);
		}
		public static Color operator *(Color _c, float _f) { return new Color(_c.r * _f, _c.g * _f, _c.b * _f, _c.a * _f); }
		/// <summary>
		/// Channels are compared exactly; Unity's Color equality allows a tiny tolerance.
		/// </summary>
		public static bool operator ==(Color _a, Color _b) { return _a.r == _b.r && _a.g == _b.g && _a.b == _b.b && _a.a == _b.a; }
		public static bool operator !=(Color _a, Color _b) { return !(_a == _b); }
		public override bool Equals(object _o) { return _o is Color && this == (Color)_o; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
		public override string ToString() { return string.Format("RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte _r, byte _g, byte _b, byte _a) { r = _r; g = _g; b = _b; a = _a; }
		public static implicit operator Color(Color32 _c) { return new Color(_c.r / 255f, _c.g / 255f, _c.b / 255f, _c.a / 255f); }
		public static implicit operator Color32(Color _c)
		{
			return new Color32((byte)Mathf.RoundToInt(Mathf.Clamp01(_c.r) * 255), (byte)Mathf.RoundToInt(Mathf.Clamp01(_c.g) * 255),
				(byte)Mathf.RoundToInt(Mathf.Clamp01(_c.b) * 255), (byte)Mathf.RoundToInt(Mathf.Clamp01(_c.a) * 255));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }
		public Vector2 size { get { return new Vector2(width, height); } }
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public bool Overlaps(Rect _other)
		{
			return _other.xMax > xMin && _other.xMin < xMax && _other.yMax > yMin && _other.yMin < yMax;
		}
	}

	public static class Mathf
	{
		public static float Min(float _a, float _b) { return Math.Min(_a, _b); }
		public static int Min(int _a, int _b) { return Math.Min(_a, _b); }
		/// <summary>
		/// An empty array throws here; Unity's Min and Max of no values return 0.
		/// </summary>
		public static float Min(params float[] _values) { float _m = _values[0]; foreach (float _v in _values) _m = Math.Min(_m, _v); return _m; }
		public static float Max(float _a, float _b) { return Math.Max(_a, _b); }
		public static int Max(int _a, int _b) { return Math.Max(_a, _b); }
		public static float Max(params float[] _values) { float _m = _values[0]; foreach (float _v in _values) _m = Math.Max(_m, _v); return _m; }
		public static float Clamp(float _v, float _min, float _max) { return _v < _min ? _min : (_v > _max ? _max : _v); }
		public static int Clamp(int _v, int _min, int _max) { return _v < _min ? _min : (_v > _max ? _max : _v); }
		public static float Clamp01(float _v) { return Clamp(_v, 0, 1); }
		public static int RoundToInt(float _v) { return (int)Math.Round(_v, MidpointRounding.ToEven); }
		public static float Lerp(float _a, float _b, float _t) { return _a + (_b - _a) * Clamp01(_t); }
		public static float Atan2(float _y, float _x) { return (float)Math.Atan2(_y, _x); }
	}

	public static class Random
	{
		private static System.Random FRandom = new System.Random();
		// The int overload excludes the maximum, as Unity's does.
		public static int Range(int _min, int _max) { return _max <= _min ? _min : FRandom.Next(_min, _max); }
	}
}
