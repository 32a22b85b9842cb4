// Stand-in for the Unity engine (not the engine): game objects, components, transforms and
// behaviours, in the smallest form that the game's scripts and the start call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
		}

		/// <summary>
		/// The first component that is a T, a subclass included; null where there is none.
		/// </summary>
		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components)
			{
				if (component is T found) { return found; }
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal IEnumerable<Component> Components { get { return components; } }

		/// <summary>
		/// The object of that name that is active in hierarchy; null where there is none.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject obj in Engine.objects)
			{
				if (obj.name == name && obj.activeInHierarchy) { return obj; }
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// position is the world position: the parent's world position plus localPosition, so children
	/// move with their parent.
	/// </summary>
	public class Transform : Component
	{
		private Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// Setting the parent keeps the world position, as in Unity.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { Vector3 world = position; parentTransform = value; position = world; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>
		/// Runs the routine to its first yield now, and on at the end of each frame after that.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) { Engine.coroutines.Add(routine); }
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
