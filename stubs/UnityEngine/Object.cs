// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and behaviours,
// only what the game's scripts and the example host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>A destroyed object equals null, as the scripts expect.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return base.Equals(other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here, since passing a Component throws
			// InvalidCastException; Unity's Instantiate clones that component's object and returns
			// the copied component.
			GameObject copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.EnterScene();
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.destroys.Add(new Engine.Timer { obj = obj, left = t });
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool activeSelf = true;
		internal bool inScene;
		internal bool keepOnLoad;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			inScene = true;
			Engine.scene.Add(this);
		}

		GameObject() { }

		public bool active { get { return activeSelf; } }

		internal bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was && !value) Each(this, b => Engine.Send(b, "OnDisable"));
			if (!was && activeInHierarchy && inScene) Each(this, b => b.Enable());
		}

		public T AddComponent<T>() where T : Component, new()
		{
			foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) Add((Component)Activator.CreateInstance(r.type));
			T c = new T();
			Add(c);
			return c;
		}

		void Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (inScene && activeInHierarchy && c is MonoBehaviour b) b.Enable();
		}

		Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			Walk(this, g => { foreach (Component c in g.components) if (c is T t) found.Add(t); });
			return found.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no active object carries gives null, even when the tag is not defined at
			// all; Unity throws for an undefined tag.
			return Engine.scene.Find(g => g.tag == tag && g.activeInHierarchy);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		internal GameObject Copy()
		{
			var copy = new GameObject { name = name, tag = tag, activeSelf = activeSelf };
			foreach (Component c in components)
			{
				Component cc = c.Clone();
				cc.gameObject = copy;
				copy.components.Add(cc);
				if (cc is Transform t) { copy.transform = t; t.children = new List<Transform>(); t.parentTransform = null; }
				if (cc is MonoBehaviour b) b.awoken = b.started = false;
			}
			foreach (Transform child in transform.children)
			{
				GameObject cg = child.gameObject.Copy();
				cg.transform.parent = copy.transform;
				cg.transform.localPosition = child.localPosition;
				cg.transform.localRotation = child.localRotation;
			}
			return copy;
		}

		internal void EnterScene()
		{
			Walk(this, g => { g.inScene = true; Engine.scene.Add(g); });
			if (activeInHierarchy) Each(this, b => b.Enable());
		}

		internal static void Walk(GameObject g, Action<GameObject> act)
		{
			act(g);
			foreach (Transform child in g.transform.children.ToArray()) Walk(child.gameObject, act);
		}

		internal static void Each(GameObject g, Action<MonoBehaviour> act)
		{
			Walk(g, o => { foreach (Component c in o.components.ToArray()) if (c is MonoBehaviour b) act(b); });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }

		internal Component Clone()
		{
			// MemberwiseClone copies every field as it stands, so a list or array field of the
			// copy is the same instance as the original's. Unity's Instantiate gives the copy its
			// own serialized lists and arrays.
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		internal int guiDepth;

		/// <summary>Awake the first time, then OnEnable each time the object becomes active.</summary>
		internal void Enable()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Send(this, "Awake");
			}
			if (gameObject.activeInHierarchy) Engine.Send(this, "OnEnable");
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Timer { obj = this, method = methodName, left = time, repeat = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Timer { obj = this, method = methodName, left = time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.obj == this && i.method == methodName);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}
}
