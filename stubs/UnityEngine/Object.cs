// A stand-in for Unity's engine (UnityEngine): objects, components and the scene's list of live GameObjects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object o) { return !IsNull(o); }
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// Destroy acts at once here, so the object tests false right after the call; Unity waits
		/// until after the current Update loop to destroy it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
					Destroy(child.gameObject);
				foreach (Component c in go.components)
					c.destroyed = true;
				go.destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				Host.objects.Remove(go);
				return;
			}
			Component component = obj as Component;
			if (component != null && !(component is Transform))
			{
				component.gameObject.components.Remove(component);
				component.destroyed = true;
				return;
			}
			obj.destroyed = true;
		}

		// Destroyed once t seconds of game time have passed.
		public static void Destroy(Object obj, float t)
		{
			Host.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		/// <summary>
		/// Only the source's own components are cloned; its child transforms are not copied,
		/// whereas Unity's Instantiate copies the whole hierarchy beneath the object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component asComponent = original as Component;
			GameObject source = asComponent != null ? asComponent.gameObject : (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.active = source.active;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			List<MonoBehaviour> awake = new List<MonoBehaviour>();
			Component result = null;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component clone = c.Clone();
				clone.owner = copy;
				copy.components.Add(clone);
				if (c == asComponent)
					result = clone;
				if (clone is MonoBehaviour)
					awake.Add((MonoBehaviour)clone);
			}
			foreach (MonoBehaviour b in awake)
				Host.Awake(b);
			return asComponent != null ? (Object)result : copy;
		}

		// A component keeps its whole object.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Host.objects.Where(g => g.active).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		readonly Transform ownTransform;
		public bool active = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		// An object made off the scene (a prefab) stays out of the list of live objects.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			if (inScene)
				Host.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour && Host.objects.Contains(this))
				Host.Awake((MonoBehaviour)c);
			return c;
		}

		// Calls the method on each behaviour of the object, with the argument or without it where
		// the method takes none.
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Host.Call(c, methodName, value);
		}
		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>
		/// The name is matched exactly against every live object; unlike Unity, a name containing
		/// '/' is not read as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.active && g.name == name);
		}

		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }
		public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }
		public Light light { get { return (Light)GetComponent(typeof(Light)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public ParticleEmitter particleEmitter { get { return (ParticleEmitter)GetComponent(typeof(ParticleEmitter)); } }
	}

	public class Component : Object
	{
		internal GameObject owner;

		internal virtual Component Clone() { Component c = (Component)MemberwiseClone(); return c; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public AudioSource audio { get { return owner.audio; } }
		public Renderer renderer { get { return owner.renderer; } }
		public GUIText guiText { get { return owner.guiText; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public Light light { get { return owner.light; } }
		public Animation animation { get { return owner.animation; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public bool useGUILayout = true;

		internal override Component Clone() { MonoBehaviour b = (MonoBehaviour)base.Clone(); b.started = false; return b; }
	}

	// Positions are kept in world space; the parent only groups children for Find.
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 worldPosition;
		/// <summary>
		/// A plain field: setting it does not turn or move the children, whereas in Unity rotating
		/// a parent carries its children around it.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Moving an object moves its children by the same offset, as the engine's hierarchy does.
		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				foreach (Transform c in children)
					c.position += value - worldPosition;
				worldPosition = value;
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		/// <summary>
		/// Only direct children are searched, by exact name; Unity's Transform.Find also accepts a
		/// path of names separated by '/'.
		/// </summary>
		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}

		// Degrees about the object's own axes.
		public void Rotate(float x, float y, float z)
		{
			rotation = rotation * Quaternion.Euler(x, y, z);
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude > 1e-5f)
				rotation = Quaternion.LookRotation(d);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
