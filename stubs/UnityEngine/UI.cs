// Stand-in for the Unity engine's UI (not rebuilt): nothing is drawn; the player prints texts and buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private List<UnityAction> FListeners = new List<UnityAction>();
		public void AddListener(UnityAction _call) { FListeners.Add(_call); }
		public void RemoveListener(UnityAction _call) { FListeners.Remove(_call); }
		public void Invoke() { foreach (UnityAction _call in FListeners.ToList()) _call(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public bool preserveAspect;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;
		// A plain estimate from the characters and lines.
		public float preferredWidth { get { return text.Split('\n').Max(_l => _l.Length) * fontSize * 0.6f; } }
		public float preferredHeight { get { return text.Split('\n').Length * fontSize * 1.2f; } }
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite;
		public Sprite pressedSprite;
		public Sprite disabledSprite;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		// Listeners added at run time are not copied with a prefab.
		[NonSerialized] private ButtonClickedEvent FOnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return FOnClick; } }
		public bool interactable = true;
		public SpriteState spriteState;
	}

	public class Shadow : MonoBehaviour
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
	}

	public class Outline : Shadow { }
}
