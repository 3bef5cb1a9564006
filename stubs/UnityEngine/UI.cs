// Plain stand-in for Unity's UI and events (not the real UnityEngine.UI): widgets hold their state;
// buttons and toggles call their listeners, as a tap does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>An event that a copied object gets afresh, holding only the persistent listeners.</summary>
	internal interface ICopiedEvent
	{
		object CopyPersistent();
	}

	/// <summary>Persistent listeners (set in the editor) survive RemoveAllListeners; added ones do not.</summary>
	public class UnityEvent : ICopiedEvent
	{
		private readonly List<UnityAction> _persistent = new List<UnityAction>();
		private readonly List<UnityAction> _listeners = new List<UnityAction>();
		public void AddPersistentListener(UnityAction call) => _persistent.Add(call);
		public void AddListener(UnityAction call) => _listeners.Add(call);
		public void RemoveAllListeners() => _listeners.Clear();
		object ICopiedEvent.CopyPersistent()
		{
			var copy = (UnityEvent)Activator.CreateInstance(GetType());
			copy._persistent.AddRange(_persistent);
			return copy;
		}
		public void Invoke()
		{
			foreach (UnityAction a in _persistent.Concat(_listeners).ToList()) a();
		}
	}

	public class UnityEvent<T0> : ICopiedEvent
	{
		private readonly List<UnityAction<T0>> _persistent = new List<UnityAction<T0>>();
		private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
		public void AddPersistentListener(UnityAction<T0> call) => _persistent.Add(call);
		public void AddListener(UnityAction<T0> call) => _listeners.Add(call);
		public void RemoveAllListeners() => _listeners.Clear();
		object ICopiedEvent.CopyPersistent()
		{
			var copy = (UnityEvent<T0>)Activator.CreateInstance(GetType());
			copy._persistent.AddRange(_persistent);
			return copy;
		}
		public void Invoke(T0 arg)
		{
			foreach (UnityAction<T0> a in _persistent.Concat(_listeners).ToList()) a(arg);
		}
	}
}

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Networking { }

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		/// <summary>
		/// fillAmount is a plain field here and keeps any value, unlike Unity, whose setter clamps
		/// it to the range 0 to 1.
		/// </summary>
		public float fillAmount = 1f;
	}

	public struct SpriteState
	{
		public Sprite pressedSprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public SpriteState spriteState;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		private bool _isOn = true;

		/// <summary>Raises onValueChanged only when the value changes.</summary>
		public bool isOn
		{
			get => _isOn;
			set
			{
				if (_isOn == value) return;
				_isOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GridLayoutGroup : Behaviour
	{
		public Vector2 spacing;
		public RectOffset padding = new RectOffset();
	}
}
