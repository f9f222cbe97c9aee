// Replacement for the Mathfx plugin: own code written from the callers.
using System;

/// <summary>
/// Easing curves: each goes from _start (at _value 0) to _end (at _value 1).
/// </summary>
public static class Mathfx
{
	public static float easeInExpo(float _start, float _end, float _value)
	{
		float _t = _value <= 0 ? 0 : (float)Math.Pow(2, 10 * (_value - 1));
		return _start + (_end - _start) * _t;
	}

	// Overshoots past _end, then settles back on it.
	public static float easeOutBack(float _start, float _end, float _value)
	{
		const float c = 1.70158f;
		float _u = _value - 1;
		return _start + (_end - _start) * (_u * _u * ((c + 1) * _u + c) + 1);
	}

	// Springs past _end and back a few times, settling on it.
	public static float easeOutElastic(float _start, float _end, float _value)
	{
		if (_value <= 0) return _start;
		if (_value >= 1) return _end;
		const float p = 0.3f;
		float _t = (float)(Math.Pow(2, -10 * _value) * Math.Sin((_value - p / 4) * (2 * Math.PI) / p) + 1);
		return _start + (_end - _start) * _t;
	}
}
