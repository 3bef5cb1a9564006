// Plain stand-in for the Unity engine's object model (not the real UnityEngine): objects, game objects,
// components, transforms and the script messages the game's code relies on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool _destroyed;

		/// <summary>
		/// The name stays readable here after the object is destroyed, while Unity throws a
		/// MissingReferenceException when a destroyed object's name is read.
		/// </summary>
		public virtual string name { get => _name; set => _name = value; }

		private static bool IsNull(Object o) => o is null || o._destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && IsNull(this);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		/// <summary>
		/// Gives the bare name, while Unity's ToString adds the type in brackets after it, as in
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => _name;

		/// <summary>Destroyed at the end of the frame (or after the delay), as in Unity.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj) EngineLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Component c) c.DestroyComponent();
			else obj._destroyed = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = (T)Clone(original, null, true, position, rotation);
			return copy;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
			(T)Clone(original, parent, true, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, true, position, rotation);

		private static Object Clone(Object original, Transform parent, bool place = false, Vector3 position = default, Quaternion rotation = default)
		{
			if (original is ScriptableObject so)
			{
				var copy = (ScriptableObject)so.MemberwiseClone();
				copy.name = so.name + "(Clone)";
				return copy;
			}
			GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = GameObject.CopyTree(source, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Value is Component c) GameObject.Remap(c, map);
			clone.transform.SetParent(parent, false);
			if (place)
			{
				clone.transform.position = position;
				clone.transform.rotation = rotation;
			}
			clone.Activate();
			return original is Component ? map[original] : clone;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	/// <summary>
	/// Header, Tooltip and Range drop their constructor arguments here, while Unity's keep them in
	/// public fields (header, tooltip, min and max).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class GameObject : Object
	{
		internal static readonly List<GameObject> All = new List<GameObject>();
		internal readonly List<Component> Components = new List<Component>();
		private bool _activeSelf = true;
		private string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Components.Add(components.Contains(typeof(RectTransform)) ? new RectTransform { gameObject = this } : new Transform { gameObject = this });
			if (!EngineLoop.Copying) All.Add(this);
			foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
		}

		public Transform transform => (Transform)Components[0];
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws a UnityException when the tag
		/// is not defined in the project's tag list.
		/// </summary>
		public string tag { get => _tag; set => _tag = value; }
		public bool CompareTag(string t) => _tag == t;
		public bool activeSelf => _activeSelf;
		public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool before = activeInHierarchy;
			_activeSelf = value;
			if (before == activeInHierarchy) return;
			if (value) Activate();
			else Deactivate();
		}

		/// <summary>Wakes and enables the scripts of this object and its children that are now active.</summary>
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in Components.ToArray())
				if (c is Behaviour b) b.Wake();
			foreach (Transform child in transform.Children.ToArray())
				if (child.gameObject._activeSelf) child.gameObject.Activate();
		}

		private void Deactivate()
		{
			foreach (Component c in Components.ToArray())
				if (c is MonoBehaviour m)
				{
					m.StopAllCoroutines();
					if (m.enabled && m.Awoken) EngineLoop.SendMessage(m, "OnDisable");
				}
			foreach (Transform child in transform.Children.ToArray())
				if (child.gameObject._activeSelf) child.gameObject.Deactivate();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>
		/// RequireComponent attributes on the added type are ignored here, so the components they
		/// name are not added as well, unlike Unity, which adds them.
		/// </summary>
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			Components.Add(c);
			if (c is Behaviour b && activeInHierarchy) b.Wake();
			return c;
		}

		public T GetComponent<T>() => Components.Where(c => !c._destroyed).OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => Components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c));
		public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);


		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in Components.ToArray())
				if (c is MonoBehaviour m) EngineLoop.SendMessage(m, method, value);
		}

		internal void DestroyNow()
		{
			if (_destroyed) return;
			if (activeInHierarchy) Deactivate();
			foreach (Transform child in transform.Children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in Components.ToArray())
			{
				if (c is MonoBehaviour m && m.Awoken) EngineLoop.SendMessage(m, "OnDestroy");
				c._destroyed = true;
			}
			transform.parent?.Children.Remove(transform);
			_destroyed = true;
			All.Remove(this);
		}

		/// <summary>Copies a tree of objects with their components and field values; map records old → new.</summary>
		internal static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			EngineLoop.Copying = true;
			var copy = new GameObject(source.name) { _activeSelf = source._activeSelf, _tag = source._tag };
			EngineLoop.Copying = false;
			All.Add(copy);
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			map[st] = ct;
			foreach (Component c in source.Components.Skip(1))
			{
				if (c._destroyed) continue;
				Component cc = c.CloneComponent();
				cc.gameObject = copy;
				copy.Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.Children)
			{
				GameObject cg = CopyTree(child.gameObject, map);
				cg.transform.SetParent(ct, false);
			}
			return copy;
		}

		/// <summary>Points a copied component's references to objects inside the copied tree at their copies.</summary>
		internal static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					else if (v is Events.ICopiedEvent copied) f.SetValue(c, copied.CopyPersistent());
					else if (v is Array a && !(v is string) && f.FieldType.GetElementType() is Type et && !et.IsPrimitive)
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) copy.SetValue(ne, i);
						f.SetValue(c, copy);
					}
					else if (v is Array pa) f.SetValue(c, pa.Clone());
					else if (v is IList list && v.GetType().IsGenericType && !(v is Array))
					{
						var copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object ne) ? ne : e);
						f.SetValue(c, copy);
					}
				}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

		internal virtual Component CloneComponent() => (Component)MemberwiseClone();

		internal void DestroyComponent()
		{
			if (_destroyed) return;
			if (this is MonoBehaviour m)
			{
				m.StopAllCoroutines();
				if (m.Awoken && m.enabled && gameObject.activeInHierarchy) EngineLoop.SendMessage(m, "OnDisable");
				if (m.Awoken) EngineLoop.SendMessage(m, "OnDestroy");
			}
			_destroyed = true;
			gameObject.Components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;
		internal bool Awoken;

		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour m && Awoken && gameObject.activeInHierarchy)
					EngineLoop.SendMessage(m, value ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>Awake the first time the object is active, then OnEnable when enabled.</summary>
		internal virtual void Wake()
		{
			if (!(this is MonoBehaviour m)) { Awoken = true; return; }
			if (!Awoken)
			{
				Awoken = true;
				EngineLoop.Register(m);
				EngineLoop.SendMessage(m, "Awake");
				if (_destroyed) return;
			}
			if (_enabled) EngineLoop.SendMessage(m, "OnEnable");
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type)
		{
			var o = (ScriptableObject)Activator.CreateInstance(type, true);
			o.name = type.Name;
			return o;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> Children = new List<Transform>();
		private Transform _parent;
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => _parent; set => SetParent(value); }
		public int childCount => Children.Count;
		public Transform GetChild(int index) => Children[index];
		public IEnumerator GetEnumerator() => Children.ToList().GetEnumerator();

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			_parent?.Children.Remove(this);
			_parent = p;
			p?.Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			if (!wasActive && gameObject.activeInHierarchy) gameObject.Activate();
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.Children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public void Rotate(Vector3 eulers, Space space = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (space == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space space = Space.Self) => Rotate(new Vector3(x, y, z), space);
		public void Rotate(Vector3 axis, float angle, Space space = Space.Self)
		{
			if (space == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public new T GetComponentInChildren<T>()
		{
			if (!gameObject.activeInHierarchy) return default;
			T own = gameObject.GetComponent<T>();
			if (own != null && !(own is Object o && !o)) return own;
			foreach (Transform c in Children)
			{
				T found = c.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}

		public new T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		private void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) return;
			list.AddRange(gameObject.Components.Where(c => !c._destroyed).OfType<T>());
			foreach (Transform c in Children) c.Collect(list, includeInactive);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// These fields are independent of each other and of position here, while in Unity setting
		/// sizeDelta or anchoredPosition changes offsetMin and offsetMax and moves the rect.
		/// </summary>
		public Vector2 anchoredPosition;
		public Vector2 offsetMin, offsetMax, sizeDelta;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool Started;
		internal readonly List<Coroutine> Routines = new List<Coroutine>();

		internal override Component CloneComponent()
		{
			var c = (MonoBehaviour)base.CloneComponent();
			typeof(MonoBehaviour).GetField(nameof(Routines), BindingFlags.Instance | BindingFlags.NonPublic)
				.SetValue(c, new List<Coroutine>());
			c.Awoken = false;
			c.Started = false;
			return c;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			Routines.Add(co);
			EngineLoop.Step(co);
			return co;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Routines.Where(c => c.Routine == routine).ToList()) c.Stop();
		}
		public void StopCoroutine(Coroutine routine) => routine?.Stop();
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Routines.ToList()) c.Stop();
		}

		public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time);

		public static void print(object message) => Debug.Log(message);
	}
}
