// Stand-in for the Unity engine: objects, components, their lifecycle and their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static GameObject Instantiate(GameObject original)
		{
			return Instantiate(original, original.transform.position, original.transform.rotation);
		}

		/// <summary>
		/// Copies the object with its children and components, points the references that lead inside
		/// the original at their copies, and wakes the copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<object, object>();
			GameObject copy = Copy(original, null, copies);
			foreach(Component component in copies.Values.OfType<Component>())
				Relink(component, copies);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if(copy.activeSelf)
				copy.Switch(true);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> copies)
		{
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.local = original.transform.local;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach(Component component in original.components.Skip(1))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if(clone is MonoBehaviour behaviour)
					behaviour.awoken = behaviour.started = false;
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach(Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform, copies);
			return copy;
		}

		static void Relink(Component component, Dictionary<object, object> copies)
		{
			for(Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
				foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(component);
					if(value is Array array && !array.GetType().GetElementType().IsValueType)
					{
						array = (Array)array.Clone();
						for(int i = 0; i < array.Length; i++)
							if(array.GetValue(i) != null && copies.TryGetValue(array.GetValue(i), out object element))
								array.SetValue(element, i);
						field.SetValue(component, array);
					}
					else if(value != null && copies.TryGetValue(value, out object copy))
						field.SetValue(component, copy);
				}
		}

		/// <summary>
		/// The object leaves the scene at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Only a GameObject can be passed in this stub: a component fails the cast with
			// InvalidCastException, while Unity's Destroy also takes a component and removes only
			// that component.
			Host.doomed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool destroyed;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public bool CompareTag(string value)
		{
			return tag == value;
		}

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if(activeInHierarchy && component is MonoBehaviour behaviour)
				behaviour.Switch(true);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if(wasActive != activeInHierarchy)
				Switch(value);
		}

		/// <summary>
		/// Awake (once) and OnEnable, or OnDisable, down the part of the hierarchy whose state changed.
		/// </summary>
		internal void Switch(bool on)
		{
			foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Switch(on);
			foreach(Transform child in transform.children.ToList())
				if(child.gameObject.activeSelf)
					child.gameObject.Switch(on);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public bool CompareTag(string value)
		{
			return gameObject.CompareTag(value);
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal object Send(string message, params object[] args)
		{
			return Host.Method(GetType(), message)?.Invoke(this, args);
		}

		internal void Switch(bool on)
		{
			if(on && !awoken)
			{
				awoken = true;
				Send("Awake");
			}
			if(enabled)
				Send(on ? "OnEnable" : "OnDisable");
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add((this, methodName, Host.time + time));
		}

		public void StartCoroutine(string methodName)
		{
			var routine = new Host.Routine { owner = this, name = methodName, body = (IEnumerator)Send(methodName) };
			Host.routines.Add(routine);
			Host.Advance(routine);
		}

		public void StopCoroutine(string methodName)
		{
			Host.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}
	}

	/// <summary>
	/// Position is kept relative to the parent, so moving a parent moves its children; rotation is
	/// kept but never turns anything.
	/// </summary>
	public class Transform : Component
	{
		internal Vector3 local;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// World position here is the parent's position plus the local offset, ignoring the
			// parent's rotation and scale, which Unity's Transform applies.
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		/// <summary>
		/// Always world right in this stub; Unity's right turns with the transform's rotation.
		/// </summary>
		public Vector3 right { get { return Vector3.right; } }

		public Transform Find(string name)
		{
			// Only a direct child's exact name matches here; Unity's Find also takes a path such
			// as "a/b" through descendants.
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}
	}
}
