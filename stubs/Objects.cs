// Stand-in for the Unity engine (not Unity's code): objects, components, behaviours and transforms,
// with Unity's activation rules and messages as ../shared/design.md describes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool Dead { get { return destroyed; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool deadA = a is null || a.Dead, deadB = b is null || b.Dead;
			return deadA && deadB || ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return this == other as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destruction is immediate here: the object and its children leave Engine.objects and
		/// compare equal to null at once. Unity instead puts off destruction until the end of the
		/// current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) go.DestroyTree();
			else if (obj is Component) ((Component)obj).destroyed = true;
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.persistent = true;
		}
		/// <summary>
		/// The argument is cast to GameObject, so passing a component fails here, while Unity's
		/// Instantiate also takes a component and clones its whole object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = ((GameObject)original).Copy(null);
			go.transform.position = position;
			go.transform.rotation = rotation;
			Engine.Activated(go);
			return go;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			if (!value) Engine.Deactivating(this);
			active = value;
			if (!was && activeInHierarchy) Engine.Activated(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return c as T;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (components.Find(c => need.type.IsInstanceOfType(c)) == null) AddComponent(need.type);
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				Engine.behaviours.Add(b);
				if (activeInHierarchy) Engine.Wake(b);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		// A copy with its components, their field values and its children, not yet woken.
		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			// Inactive while it is put together, so that it wakes once, whole, in Instantiate.
			copy.active = false;
			copy.tag = tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components)
				if (!(c is Transform)) copy.Attach(c.Clone());
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Copy(copy.transform);
			copy.active = active;
			return copy;
		}

		internal void DestroyTree()
		{
			Engine.Deactivating(this);
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Dead { get { return destroyed || gameObject.destroyed; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		public void BroadcastMessage(string methodName)
		{
			foreach (Transform t in transform.Tree())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToArray())
						if (c is MonoBehaviour) Engine.Send((MonoBehaviour)c, methodName);
		}

		/// <summary>
		/// MemberwiseClone shares the original's lists, arrays and references, including those
		/// pointing inside the copied hierarchy. Unity's Instantiate instead gives serialized lists
		/// and arrays their own copies and points references within the clone at the cloned
		/// objects.
		/// </summary>
		internal virtual Component Clone()
		{
			Component copy = (Component)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				bool was = isEnabled;
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (was != value && b != null && b.awoken && gameObject.activeInHierarchy) Engine.Send(b, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override Component Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.awoken = copy.started = false;
			return copy;
		}

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, null, routine);
			return new Coroutine();
		}
		public Coroutine StartCoroutine(string methodName)
		{
			Engine.StartRoutine(this, methodName, Engine.Send(this, methodName) as IEnumerator);
			return new Coroutine();
		}
		public void StopCoroutine(string methodName) { Engine.StopRoutines(this, methodName); }

		public void Invoke(string methodName, float time) { Engine.AddTimer(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddTimer(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.CancelTimers(this, methodName); }
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// Positions combine without scale, since this Transform has no localScale; in Unity a
		/// parent's scale also stretches its children's world positions.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.rotation * localPosition + parentTransform.position; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform child in children.ToArray())
				foreach (Transform t in child.Tree()) yield return t;
		}
	}
}
