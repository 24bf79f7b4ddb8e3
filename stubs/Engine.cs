// Stand-in for the Unity engine (outside code, not rebuilt): the scene objects (Object, GameObject,
// Component, Behaviour, MonoBehaviour, Transform, Collider), Instantiate/Destroy, the message calls
// made by name, and the frame loop (Engine) that a host or a test drives by hand.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => ReferenceEquals(this, other);

		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		public override string ToString() => name + " (" + GetType().Name + ")";

		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);

		public static void Destroy(Object obj)
		{
			if (!obj)
				return;
			// Outside a frame (Engine.inStep false) the object is destroyed at once, with its
			// OnDisable and OnDestroy run before Destroy returns; Unity always waits until the
			// current Update loop has finished. Inside a frame it is queued in Engine.pending, as
			// Unity delays it.
			if (Engine.inStep)
			{
				if (!Engine.pending.Contains(obj))
					Engine.pending.Add(obj);
			}
			else
				Engine.DestroyNow(obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Component c in Engine.components)
				if (c is T t && !c.destroyed && c.gameObject.activeInHierarchy)
					return t;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Component c in Engine.components)
				if (c is T t && !c.destroyed && c.gameObject.activeInHierarchy)
					found.Add(t);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		bool self = true;
		public int layer;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			inScene = true;
			Engine.objects.Add(this);
			transform = (Transform)AddRaw(typeof(Transform));
		}

		public GameObject gameObject => this;

		public bool activeSelf
		{
			get { return self; }
			internal set { self = value; }
		}

		public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// Active in a scene that runs: not destroyed, not a prefab.
		internal bool IsLive => !destroyed && inScene && activeInHierarchy;

		public bool active
		{
			get { return activeSelf; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (self == value || destroyed)
				return;
			self = value;
			Engine.RefreshTree(this);
		}

		internal Component AddRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (inScene)
				Engine.components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform))
				return transform;
			Component c = AddRaw(type);
			Engine.Refresh(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t)
					found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default;
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T t)
					found.Add(t);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, found);
		}

		/// <summary>
		/// A name holding '/' is matched as a whole name here, unlike Unity, which reads it as a
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && !go.destroyed && go.activeInHierarchy)
					return go;
			return null;
		}

		public void SendMessage(string methodName) => Send(methodName, null, false);

		public void SendMessage(string methodName, object value) => Send(methodName, value, true);

		/// <summary>
		/// A name that no MonoBehaviour has is skipped without a word, unlike Unity, whose default
		/// option logs an error when nothing receives the message. The message also reaches the
		/// components of an inactive object, which Unity does not send messages to.
		/// </summary>
		void Send(string methodName, object value, bool hasValue)
		{
			if (destroyed)
				return;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed)
					continue;
				MethodInfo one = Engine.FindMethod(c.GetType(), methodName, 1);
				MethodInfo none = Engine.FindMethod(c.GetType(), methodName, 0);
				if (one != null && (hasValue || none == null))
					Engine.Invoke(one, c, new object[] { value });
				else if (none != null)
					Engine.Invoke(none, c, null);
			}
		}
	}

	public class Component : Object
	{
		internal bool awoken, started, isOn;

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public bool active
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		internal virtual bool IsEnabled
		{
			get { return true; }
			set { }
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				Engine.Refresh(this);
			}
		}

		internal override bool IsEnabled
		{
			get { return on; }
			set { on = value; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		internal override bool IsEnabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value.normalized; }
		}

		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPos); }
			set { localPos = parentT == null ? value : Vector3.Scale(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), Inv(parentT.lossyScale)); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value.normalized : (Quaternion.Inverse(parentT.rotation) * value.normalized).normalized; }
		}

		static Vector3 Inv(Vector3 s) => new Vector3(s.x == 0f ? 0f : 1f / s.x, s.y == 0f ? 0f : 1f / s.y, s.z == 0f ? 0f : 1f / s.z);

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentT)
				return;
			for (Transform t = newParent; t != null; t = t.parentT)
				if (t == this)
					throw new InvalidOperationException("Cannot parent a transform to itself or to one of its children.");
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			parentT?.children.Remove(this);
			parentT = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScale = newParent == null ? scale : Vector3.Scale(scale, Inv(newParent.lossyScale));
			}
			if (newParent != null && !newParent.gameObject.inScene && gameObject.inScene)
				Engine.SetInScene(gameObject, false);
			else if (newParent != null && newParent.gameObject.inScene && !gameObject.inScene)
				Engine.SetInScene(gameObject, true);
			Engine.RefreshTree(gameObject);
		}

		public Transform root => parentT == null ? this : parentT.root;

		public void Translate(Vector3 v) => position += rotation * v;

		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude == 0f)
				return;
			rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
	}

	/// <summary>
	/// The host side of the stand-in: the frame loop, prefabs, the scene list and a reset for tests.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> pending = new List<Object>();
		internal static bool inStep;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Type[] stubBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		/// <summary>The live scene GameObjects, in creation order.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		public static void Step(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			InFrame(delegate
			{
				StartPending();
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour && c.started && !c.destroyed && c.isOn)
						Send(c, "Update");
			});
		}

		/// <summary>Runs work as part of a frame (NGUI delivers a click from its camera's Update): what
		/// it made starts, then what it destroyed goes, as at the end of a frame.</summary>
		public static void InFrame(Action work)
		{
			if (inStep)
			{
				work();
				return;
			}
			inStep = true;
			try
			{
				work();
				StartPending();
			}
			finally
			{
				inStep = false;
			}
			while (pending.Count > 0)
			{
				Object[] list = pending.ToArray();
				pending.Clear();
				foreach (Object o in list)
					DestroyNow(o);
			}
		}

		static void StartPending()
		{
			for (int i = 0; i < components.Count; i++)
			{
				Component c = components[i];
				if (c is MonoBehaviour && !c.started && !c.destroyed && c.isOn)
				{
					c.started = true;
					Send(c, "Start");
				}
			}
		}

		/// <summary>Takes go and its children out of the scene, as an asset that Instantiate copies.</summary>
		public static void MakePrefab(GameObject go)
		{
			if (go.transform.parent != null)
			{
				go.transform.parentT.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			SetInScene(go, false);
		}

		internal static void SetInScene(GameObject go, bool inScene)
		{
			go.inScene = inScene;
			if (inScene)
				objects.Add(go);
			else
				objects.Remove(go);
			foreach (Component c in go.components)
			{
				if (inScene)
					components.Add(c);
				else
				{
					components.Remove(c);
					c.isOn = false;
				}
			}
			foreach (Transform child in go.transform.children)
				SetInScene(child.gameObject, inScene);
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			objects.Clear();
			components.Clear();
			pending.Clear();
			inStep = false;
			Time.deltaTime = Time.time = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			AudioSource.history.Clear();
			AndroidJavaObject.calls.Clear();
			Application.loadedLevelName = null;
			AudioListener.volume = 1f;
		}

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			(Type, string, int) key = (type, name, argCount);
			if (methods.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount)
					{
						found = m;
						break;
					}
			methods[key] = found;
			return found;
		}

		internal static void Invoke(MethodInfo m, object target, object[] args) =>
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

		internal static void Send(Component c, string name)
		{
			if (!(c is MonoBehaviour))
				return;
			MethodInfo m = FindMethod(c.GetType(), name, 0);
			if (m != null)
				Invoke(m, c, null);
		}

		// Brings c's Awake/OnEnable/OnDisable state in line with its object's activity and enabled flag.
		internal static void Refresh(Component c)
		{
			if (c.destroyed)
				return;
			if (!c.awoken && c.gameObject.IsLive)
			{
				c.awoken = true;
				Send(c, "Awake");
				if (c.destroyed)
					return;
			}
			bool on = c.gameObject.IsLive && c.IsEnabled;
			if (on && !c.isOn)
			{
				c.isOn = true;
				Send(c, "OnEnable");
			}
			else if (!on && c.isOn)
			{
				c.isOn = false;
				Send(c, "OnDisable");
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Refresh(c);
			foreach (Transform child in go.transform.children.ToArray())
				RefreshTree(child.gameObject);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				if (go.transform.parentT != null)
				{
					go.transform.parentT.children.Remove(go.transform);
					go.transform.parentT = null;
				}
				List<GameObject> tree = new List<GameObject>();
				Flatten(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c.isOn)
						{
							c.isOn = false;
							Send(c, "OnDisable");
						}
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c.awoken)
							Send(c, "OnDestroy");
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					objects.Remove(g);
					foreach (Component c in g.components)
					{
						c.destroyed = true;
						components.Remove(c);
					}
				}
			}
			else if (obj is Transform t)
				Debug.LogError("Destroying the Transform component is not allowed: " + t.name);
			else if (obj is Component c)
			{
				if (c.isOn)
				{
					c.isOn = false;
					Send(c, "OnDisable");
				}
				if (c.awoken)
					Send(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		static void Flatten(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children)
				Flatten(child.gameObject, into);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// An Object that is neither a GameObject nor a Component comes back as a new
				// instance with none of its fields copied, unlike Unity, which copies the
				// original's serialized data.
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position ?? source.transform.position;
			clone.transform.rotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			if (clone.IsLive)
				RefreshTree(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null)
			{
				t.parentT = parent;
				parent.children.Add(t);
			}
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = go.AddRaw(c.GetType());
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, t, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			to.IsEnabled = from.IsEnabled;
			// Only public fields are copied, so a private field marked SerializeField keeps its
			// default in the clone, unlike Unity, which copies it. A field holding a plain class
			// object is shared with the original here, while Unity gives the clone its own copy of
			// a serializable class.
			for (Type t = from.GetType(); t != null && Array.IndexOf(stubBases, t) < 0; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
				{
#pragma warning disable SYSLIB0050
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
#pragma warning restore SYSLIB0050
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array && array.Rank == 1)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
