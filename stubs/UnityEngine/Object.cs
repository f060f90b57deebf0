// Stand-in for UnityEngine.Object: Unity cannot run here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			if(ReferenceEquals(a, b)) return true;
			return (a is null || a.destroyed) && (b is null || b.destroyed);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy(Object target)
		{
			// Destruction takes effect immediately here, while Unity's Destroy waits until the end
			// of the frame.
			if(target is GameObject go)
			{
				go.transform.parent = null;
				Engine.roots.Remove(go);
				foreach(Component c in go.GetComponentsInChildren<Component>(true)) c.destroyed = c.gameObject.destroyed = true;
			}
			else if(target is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach(GameObject root in Engine.roots.ToArray())
			{
				foreach(Component c in root.GetComponentsInChildren<Component>(true))
				{
					if(type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}

		// A deep copy of a GameObject tree; copied fields that point inside the tree point at the copies.
		public static Object Instantiate(Object original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			// The cast means only GameObjects can be copied here; Unity's Instantiate also copies
			// components and other assets.
			GameObject copy = Copy((GameObject)original, copies);
			foreach(Object o in copies.Values)
			{
				if(o is Transform || o is GameObject) continue;
				for(Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach(FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(o);
						if(value is Object key && copies.ContainsKey(key)) field.SetValue(o, copies[key]);
					}
				}
			}
			copy.transform.parent = null;
			foreach(Component c in copy.GetComponentsInChildren<Component>(true)) Engine.Added(c);
			return copy;
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
		{
			GameObject copy = (GameObject)source.MemberwiseClone();
			copies[source] = copy;
			copy.components = new List<Component>();
			foreach(Component c in source.components)
			{
				Component component = (Component)c.MemberwiseClone();
				component.gameObject = copy;
				copies[c] = component;
				copy.components.Add(component);
			}
			copy.transform = (Transform)copies[source.transform];
			copy.transform.children = new List<Transform>();
			foreach(Transform child in source.transform.children)
			{
				GameObject childCopy = Copy(child.gameObject, copies);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}
	}
}
