// Stand-in for UnityEngine.GameObject: Unity cannot run here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform;
		public int layer;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Engine.roots.Add(this);
			transform = AddComponent<Transform>();
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here; Unity would also call OnEnable or OnDisable on the
			// behaviours, and Awake on first activation.
			active = value;
		}

		// A name alone matches any object; a path with '/' walks from a root. Inactive objects are found too.
		public static GameObject Find(string path)
		{
			// Unity's GameObject.Find returns only active objects; this one returns inactive ones
			// as well.
			path = path.TrimStart('/');
			int slash = path.IndexOf('/');
			foreach(GameObject root in Engine.roots.ToArray())
			{
				if(slash < 0)
				{
					foreach(Transform t in root.GetComponentsInChildren<Transform>(true))
					{
						if(t.gameObject.name == path) return t.gameObject;
					}
				}
				else if(root.name == path.Substring(0, slash))
				{
					Transform found = root.transform.Find(path.Substring(slash + 1));
					if(found != null) return found.gameObject;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach(Component c in components)
			{
				if(c is T found) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if(!active && !includeInactive) return;
			foreach(Component c in components)
			{
				if(c is T found) list.Add(found);
			}
			foreach(Transform child in transform.children) child.gameObject.Collect(list, includeInactive);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach(Component c in components.ToArray())
			{
				MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(method == null) continue;
				method.Invoke(c, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}
	}
}
