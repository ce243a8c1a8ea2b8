// Stand-in for the Unity engine's object model (UnityEngine): objects, components, scripts and the
// transform hierarchy. Nothing is drawn or simulated; the frame loop lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>False for null and for destroyed objects.</summary>
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>Copies a game object with its components and children into the running scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake();
			return copy;
		}
		static GameObject Copy(GameObject original)
		{
			GameObject copy = new GameObject(original.name);
			copy.activeSelf = original.activeSelf;
			Transform from = original.transform;
			copy.transform.localPosition = from.localPosition;
			copy.transform.localRotation = from.localRotation;
			copy.transform.localScale = from.localScale;
			foreach (Component c in original.components)
				if (c != from) copy.Attach((Component)c.MemberwiseClone());
			foreach (Transform child in from.children.ToArray())
				Copy(child.gameObject).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>
		/// Destroys at once, children first, and sends OnDestroy immediately; the engine defers
		/// destruction to the end of the frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				c.Destroyed();
				return;
			}
			GameObject go = (GameObject)o;
			foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			Engine.objects.Remove(go);
			foreach (Component component in go.components) component.Destroyed();
		}

		/// <summary>Keeps the object, with its children, when another scene loads.</summary>
		public static void DontDestroyOnLoad(Object o)
		{
			(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		internal bool live = true;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type));
			Engine.Wake();
			return c;
		}
		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}
		public void SetActive(bool value) { activeSelf = value; Engine.Wake(); }
		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : live); }
		}

		/// <summary>The first active object of that name, as the engine finds it.</summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}
	}

	/// <summary>
	/// Engine.objects holds only game objects, so asking for a component type finds nothing here,
	/// unlike the engine, and prefabs are not listed either.
	/// </summary>
	public static class Resources
	{
		/// <summary>Every object of that type in the running scenes, inactive ones too.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.objects.FindAll(type.IsInstanceOfType).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return (Rigidbody)gameObject.GetComponent(typeof(Rigidbody)); } }
		internal virtual void Destroyed() { destroyed = true; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		internal override void Destroyed()
		{
			if (awoken && !destroyed) Engine.Send(this, "OnDestroy");
			destroyed = true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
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
		public Vector3 position
		{
			// World position ignores the parent's scale, which the engine applies.
			get { return parent != null ? parent.rotation * localPosition + parent.position : localPosition; }
			set { localPosition = parent != null ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
		}
		public Quaternion rotation
		{
			get { return parent != null ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent != null ? Quaternion.Inverse(parent.rotation) * value : value; }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
		}
		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}
	}
}
