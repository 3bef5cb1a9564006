// Plain stand-in for the Unity engine's player loop (not the real UnityEngine): the host steps it one
// frame at a time; it calls the script messages, coroutines, Invoke timers, physics triggers and
// animation events in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float Seconds; public WaitForSeconds(float seconds) { Seconds = seconds; } }
	public class WaitForFixedUpdate : YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour Owner;
		internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
		internal readonly IEnumerator Routine;
		internal object Waiting;
		internal float ResumeAt;
		internal int Frame;
		internal bool Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Owner = owner;
			Routine = routine;
			Stack.Push(routine);
		}

		internal void Stop()
		{
			Done = true;
			Owner.Routines.Remove(this);
		}
	}

	/// <summary>The frame loop: the host calls Frame once per frame of 1/60 s.</summary>
	public static class EngineLoop
	{
		private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();
		private static readonly List<(MonoBehaviour target, string method, float at)> Invokes = new List<(MonoBehaviour, string, float)>();
		private static readonly List<(Object obj, float at)> Destroys = new List<(Object, float)>();
		private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<Animator> Animators = new List<Animator>();
		internal static bool Copying;
		private static float _fixedTime;

		internal static void Register(MonoBehaviour m) => Scripts.Add(m);

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (Methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return Methods[(type, name)] = found;
		}

		/// <summary>Calls a message method by name whatever its access; it may omit its parameter.</summary>
		internal static void SendMessage(MonoBehaviour target, string method, object arg = null)
		{
			MethodInfo m = FindMethod(target.GetType(), method);
			if (m == null) return;
			object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
			if (result is IEnumerator routine && target.gameObject.activeInHierarchy) target.StartCoroutine(routine);
		}

		private static IEnumerable<MonoBehaviour> Live(bool started = true) =>
			Scripts.ToArray().Where(m => !m._destroyed && m.enabled && m.gameObject.activeInHierarchy && (!started || m.Started));

		/// <summary>Sends a message to every script on an active object (OnApplicationPause, OnApplicationFocus, ...).</summary>
		public static void SendMessageToAll(string method, object arg = null)
		{
			foreach (MonoBehaviour m in Scripts.ToArray().Where(m => !m._destroyed && m.gameObject.activeInHierarchy))
				SendMessage(m, method, arg);
		}

		private static void RunStarts()
		{
			foreach (MonoBehaviour m in Live(false).Where(m => !m.Started).ToList())
			{
				m.Started = true;
				SendMessage(m, "Start");
			}
		}

		public static void Frame()
		{
			// Each frame lasts exactly 1/60 s times timeScale here, unlike Unity, where deltaTime
			// is the measured length of the frame.
			float dt = 1f / 60f * Time.timeScale;
			Time.frameCount++;
			RunStarts();
			while (_fixedTime + Time.fixedDeltaTime <= Time.time + dt + 1e-6f)
			{
				// Time.time keeps the previous frame's value while FixedUpdate runs here, unlike
				// Unity, where Time.time gives the fixed time inside FixedUpdate.
				_fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour m in Live()) SendMessage(m, "FixedUpdate");
				Physics.Step();
				ResumeAll(c => c.Waiting is WaitForFixedUpdate);
			}
			Time.time += dt;
			Time.deltaTime = dt;
			Input.BeginFrame();
			foreach (MonoBehaviour m in Live()) SendMessage(m, "Update");
			RunInvokes();
			ResumeAll(ReadyInUpdate);
			foreach (Animator a in Animators.ToArray()) a.Advance(dt);
			foreach (MonoBehaviour m in Live()) SendMessage(m, "LateUpdate");
			ResumeAll(c => c.Waiting is WaitForEndOfFrame);
			RunDestroys();
			Input.EndFrame();
		}

		private static void ResumeAll(Func<Coroutine, bool> ready)
		{
			foreach (MonoBehaviour m in Scripts.ToArray())
				foreach (Coroutine c in m.Routines.ToArray())
					if (!c.Done && c.Frame < Time.frameCount && ready(c)) Step(c);
		}

		/// <summary>Null, a finished coroutine, elapsed seconds or any other value resume in the Update phase.</summary>
		private static bool ReadyInUpdate(Coroutine c) => !(c.Waiting is WaitForFixedUpdate || c.Waiting is WaitForEndOfFrame)
			&& !(c.Waiting is WaitForSeconds && c.ResumeAt > Time.time + 1e-6f) && !(c.Waiting is Coroutine inner && !inner.Done);

		/// <summary>Runs a coroutine up to its next yield.</summary>
		internal static void Step(Coroutine c)
		{
			while (!c.Done)
			{
				IEnumerator top = c.Stack.Peek();
				if (!top.MoveNext())
				{
					c.Stack.Pop();
					if (c.Stack.Count == 0) { c.Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.Stack.Push(nested); continue; }
				c.Waiting = y;
				c.Frame = Time.frameCount;
				if (y is WaitForSeconds w) c.ResumeAt = Time.time + w.Seconds;
				if (y is Coroutine inner && inner.Done) continue;
				return;
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay) =>
			Invokes.Add((target, method, Time.time + delay));

		private static void RunInvokes()
		{
			foreach (var inv in Invokes.Where(i => i.at <= Time.time + 1e-6f).ToList())
			{
				Invokes.Remove(inv);
				if (inv.target._destroyed) continue;
				SendMessage(inv.target, inv.method);
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay) => Destroys.Add((obj, Time.time + delay));

		private static void RunDestroys()
		{
			foreach (var d in Destroys.Where(d => d.at <= Time.time + 1e-6f).ToList())
			{
				Destroys.Remove(d);
				Object.DestroyImmediate(d.obj);
			}
			Scripts.RemoveAll(m => m._destroyed);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 1f / 60f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	/// <summary>Trigger overlaps of enabled sphere colliders on active objects, checked each fixed step.</summary>
	public static class Physics
	{
		private static Dictionary<long, (SphereCollider a, SphereCollider b)> _touching = new Dictionary<long, (SphereCollider, SphereCollider)>();
		private static int _lastId;

		internal static void Step()
		{
			// Only pairs with a script that listens for triggers on one side can raise a message.
			var all = GameObject.All.SelectMany(g => g.Components).OfType<SphereCollider>()
				.Where(c => c.enabled && !c._destroyed && c.gameObject.activeInHierarchy)
				.Select(c => (collider: c, center: c.WorldCenter, radius: c.WorldRadius, listens: Listens(c.gameObject))).ToArray();
			var now = new Dictionary<long, (SphereCollider, SphereCollider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = 0; j < all.Length && all[i].listens; j++)
				{
					var (a, b) = (all[i], all[j]);
					// No Rigidbody is needed on either side for a trigger message here, unlike
					// Unity, which raises trigger messages only when at least one of the two has a
					// Rigidbody.
					if (j == i || b.listens && j < i || !(a.collider.isTrigger || b.collider.isTrigger) || a.collider.gameObject == b.collider.gameObject) continue;
					if ((a.center - b.center).sqrMagnitude >= (a.radius + b.radius) * (a.radius + b.radius)) continue;
					if (a.collider.Id == 0) a.collider.Id = ++_lastId;
					if (b.collider.Id == 0) b.collider.Id = ++_lastId;
					now[Math.Min(a.collider.Id, b.collider.Id) * (1L << 32) + Math.Max(a.collider.Id, b.collider.Id)] = (a.collider, b.collider);
				}
			// Pairs that keep touching raise nothing here, unlike Unity, which sends OnTriggerStay
			// to them on each fixed step.
			var before = _touching;
			_touching = now;
			foreach (var pair in now)
				if (!before.ContainsKey(pair.Key)) Notify(pair.Value, "OnTriggerEnter");
			foreach (var pair in before)
			{
				var (a, b) = pair.Value;
				if (!now.ContainsKey(pair.Key) && a && b && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
					Notify(pair.Value, "OnTriggerExit");
			}
		}

		private static bool Listens(GameObject g) => g.Components.Any(c => c is MonoBehaviour m
			&& (EngineLoop.FindMethod(m.GetType(), "OnTriggerEnter") != null || EngineLoop.FindMethod(m.GetType(), "OnTriggerExit") != null));

		private static void Notify((SphereCollider a, SphereCollider b) pair, string message)
		{
			foreach (Component c in pair.a.gameObject.Components.ToArray())
				if (c is MonoBehaviour m && m.enabled && pair.b) EngineLoop.SendMessage(m, message, pair.b);
			foreach (Component c in pair.b.gameObject.Components.ToArray())
				if (c is MonoBehaviour m && m.enabled && pair.a) EngineLoop.SendMessage(m, message, pair.a);
		}
	}

	public class Collider : Component
	{
		private bool _enabled = true;
		internal int Id;
		public bool enabled { get => _enabled; set => _enabled = value; }
		public bool isTrigger;

		internal override Component CloneComponent()
		{
			var c = (Collider)base.CloneComponent();
			c.Id = 0;
			return c;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal Vector3 WorldCenter => transform.TransformPoint(center);
		internal float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
	}
}
