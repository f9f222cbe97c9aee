// Replacement for the LeanTween plugin: own code written from the callers.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens of a UI object's alpha or scale. They step once a frame (Host.On_Frame), in the order made.
/// </summary>
public static class LeanTween
{
	private static List<LTDescr> FTweens = new List<LTDescr>();

	/// <summary>
	/// Fades every graphic of the object and of its children to the alpha _to.
	/// </summary>
	public static LTDescr alpha(RectTransform _target, float _to, float _time)
	{
		Graphic[] _graphics = null;
		float[] _from = null;
		return Add(new LTDescr(_target, _time, () => {
			_graphics = _target.gameObject.GetComponentsInChildren<Graphic>();
			_from = new float[_graphics.Length];
			for (int i = 0; i < _graphics.Length; i++) _from[i] = _graphics[i].color.a;
		}, _t => {
			for (int i = 0; i < _graphics.Length; i++) {
				Color _color = _graphics[i].color;
				_color.a = _from[i] + (_to - _from[i]) * _t;
				_graphics[i].color = _color;
			}
		}));
	}

	public static LTDescr scale(RectTransform _target, Vector3 _to, float _time)
	{
		Vector3 _from = Vector3.zero;
		return Add(new LTDescr(_target, _time, () => _from = _target.localScale,
			_t => _target.localScale = _from + (_to - _from) * _t));
	}

	private static LTDescr Add(LTDescr _tween)
	{
		FTweens.Add(_tween);
		// Host.Reset empties the frame hooks: the stepper hooks itself again, once.
		Host.On_Frame -= Step;
		Host.On_Frame += Step;
		return _tween;
	}

	private static void Step()
	{
		// A completion may start new tweens: they take their first step in the next frame.
		foreach (LTDescr _tween in FTweens.ToArray()) {
			if (_tween.Step(Time.deltaTime)) FTweens.Remove(_tween);
		}
		if (FTweens.Count == 0) Host.On_Frame -= Step;
	}
}

public class LTDescr
{
	private RectTransform FTarget;
	private float FTime;
	private float FElapsed;
	private bool FStarted;
	private bool FElastic;
	private Action FBegin;
	private Action<float> FApply;
	private Action FOn_Complete;

	public LTDescr(RectTransform _target, float _time, Action _begin, Action<float> _apply)
	{
		FTarget = _target;
		FTime = _time;
		FBegin = _begin;
		FApply = _apply;
	}

	public LTDescr setEaseOutElastic()
	{
		FElastic = true;
		return this;
	}

	public LTDescr setOnComplete(Action _on_complete)
	{
		FOn_Complete = _on_complete;
		return this;
	}

	/// <summary>
	/// Advances the tween by _delta seconds; true once it has ended. A tween of a destroyed object
	/// (e.g. by Host.Reset) ends at once, without its completion.
	/// </summary>
	public bool Step(float _delta)
	{
		if (FTarget == null) return true;
		if (!FStarted) {
			FStarted = true;
			FBegin();
		}
		FElapsed += _delta;
		float _t = FTime <= 0 ? 1 : Math.Min(1, FElapsed / FTime);
		FApply(FElastic ? Mathfx.easeOutElastic(0, 1, _t) : _t);
		if (_t < 1) return false;
		if (FOn_Complete != null) FOn_Complete();
		return true;
	}
}
