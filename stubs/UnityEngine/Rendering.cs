// Plain stand-in for the Unity engine's rendering, sound and animation (not the real UnityEngine):
// these hold their state and print what matters; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Reading materials here clones only the array, so its entries are the same Material objects
	/// the renderer holds and _copied stays false, unlike Unity, which hands back material
	/// instances of the renderer's own.
	/// </summary>
	public enum DepthTextureMode { None = 0, Depth = 1 }

	public class Camera : Behaviour
	{
		public DepthTextureMode depthTextureMode;
		public float fieldOfView = 60f;

		public static Camera main =>
			GameObject.All.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>A perspective camera looking along its forward axis; z is the distance from the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float halfHeight = p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * halfWidth, (p.y / Screen.height * 2 - 1) * halfHeight, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, float> _values = new Dictionary<string, float>();
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; _values = new Dictionary<string, float>(source._values); }
		public void SetInt(string property, int value) => _values[property] = value;
		public void SetFloat(string property, float value) => _values[property] = value;
	}

	public class Sprite : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		private Material[] _materials = { new Material { name = "Default" } };
		private bool _copied;
		public bool enabled = true;

		/// <summary>Reading material gives this renderer its own copy, as in Unity.</summary>
		public Material material
		{
			get { if (!_copied) { _materials[0] = new Material(_materials[0]); _copied = true; } return _materials[0]; }
			set { _materials[0] = value; _copied = true; }
		}
		public Material sharedMaterial { get => _materials[0]; set => _materials[0] = value; }
		public Material[] materials { get => (Material[])_materials.Clone(); set { _materials = (Material[])value.Clone(); _copied = true; } }
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class TrailRenderer : Renderer
	{
		public Gradient colorGradient = new Gradient();
	}

	public class ParticleSystem : Component
	{
		private bool _playing;
		private float _rate = 10f;
		private Color _startColor = Color.white;
		public bool isPlaying => _playing;

		public void Play()
		{
			_playing = true;
			Console.WriteLine("[fx] " + name);
		}
		public void Stop() => _playing = false;

		public EmissionModule emission => new EmissionModule(this);
		public MainModule main => new MainModule(this);

		public struct EmissionModule
		{
			private readonly ParticleSystem _system;
			internal EmissionModule(ParticleSystem system) { _system = system; }
			public float rateOverTime { get => _system._rate; set => _system._rate = value; }
		}

		public struct MainModule
		{
			private readonly ParticleSystem _system;
			internal MainModule(ParticleSystem system) { _system = system; }
			public Color startColor { get => _system._startColor; set => _system._startColor = value; }
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		private float _volume = 1f;
		public bool loop, mute;
		/// <summary>A change while playing is heard, so it prints.</summary>
		public float volume
		{
			get => _volume;
			set { if (isPlaying && value != _volume) Console.WriteLine($"[sound] {name} volume {value:0.##}"); _volume = value; }
		}
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine($"[sound] {name} plays {clip?.name} (volume {volume:0.##})");
		}
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip sound)
		{
			if (!mute && volume > 0f) Console.WriteLine($"[sound] {sound?.name}");
		}
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, where it draws a wire sphere in the Scene
		/// view.
		/// </summary>
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class ScreenCapture
	{
		private static readonly byte[] BlankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

		/// <summary>Writes a blank PNG under the data folder, as a relative name is on a device.</summary>
		public static void CaptureScreenshot(string filename)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			// Always writes the same fixed bytes, unlike Unity, which saves an image of the
			// rendered frame.
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), BlankPng);
			Console.WriteLine("[screenshot] " + filename);
		}
	}

	public struct AnimatorStateInfo { }
	public class AnimationClip : Object { public float length = 1f; }
	public struct AnimatorClipInfo { public AnimationClip clip; }

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	/// <summary>
	/// Holds parameters and the state last played. The host declares, per trigger, bool or state name,
	/// the animation events (a method called by name after a delay) and state behaviours.
	/// </summary>
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
		private readonly List<(string name, float delay, string method, object arg)> _events = new List<(string, float, string, object)>();
		private readonly List<(string name, StateMachineBehaviour behaviour)> _behaviours = new List<(string, StateMachineBehaviour)>();
		private readonly List<(float left, string method, object arg)> _pending = new List<(float, string, object)>();
		public float speed = 1f;
		public string currentState = "";
		/// <summary>Length of the clip that GetCurrentAnimatorClipInfo reports.</summary>
		public float clipLength = 1f;
		/// <summary>The state entered again each time the object is activated, as Unity's default state.</summary>
		public string defaultState;

		public void AddEvent(string name, float delay, string method, object arg = null)
		{
			_events.Add((name, delay, method, arg));
			if (!EngineLoop.Animators.Contains(this)) EngineLoop.Animators.Add(this);
		}
		public void AddBehaviour(string name, StateMachineBehaviour behaviour) => _behaviours.Add((name, behaviour));

		internal override void Wake()
		{
			base.Wake();
			if (defaultState != null) Enter(defaultState);
		}

		private void Enter(string name)
		{
			currentState = name;
			if (_events.Count > 0) _pending.Clear();
			foreach (var e in _events.Where(e => e.name == name)) _pending.Add((e.delay, e.method, e.arg));
			foreach (var b in _behaviours.Where(b => b.name == name)) b.behaviour.OnStateEnter(this, default, 0);
		}

		internal void Advance(float dt)
		{
			if (_destroyed) { EngineLoop.Animators.Remove(this); return; }
			if (!enabled || !gameObject.activeInHierarchy || speed <= 0f) return;
			for (int i = 0; i < _pending.Count; i++)
			{
				var (left, method, arg) = _pending[i];
				left -= dt * speed;
				_pending[i] = (left, method, arg);
				if (left > 0f) continue;
				_pending.RemoveAt(i--);
				gameObject.SendMessage(method, arg);
			}
		}

		public void Play(string stateName) => Enter(stateName);
		public void SetTrigger(string name) { _parameters[name] = true; Enter(name); }
		public void SetBool(string name, bool value)
		{
			_parameters[name] = value;
			if (value) Enter(name);
		}
		/// <summary>
		/// SetInteger and SetFloat only store the value and enter no state, unlike Unity, where the
		/// controller's transitions can react to parameters.
		/// </summary>
		public void SetInteger(string name, int value) => _parameters[name] = value;
		public void SetFloat(string name, float value) => _parameters[name] = value;
		/// <summary>
		/// layerIndex is ignored and the clip is built afresh from currentState and clipLength,
		/// unlike Unity, which reports the clips playing on that layer.
		/// </summary>
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
			new[] { new AnimatorClipInfo { clip = new AnimationClip { name = currentState, length = clipLength } } };
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}
