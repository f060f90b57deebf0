// Stand-in for UnityEngine.Transform: Unity cannot run here.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform != null) parentTransform.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				parentTransform = value;
				if(value != null) value.children.Add(this);
				else Engine.roots.Add(gameObject);
			}
		}

		public Vector3 position
		{
			// World position here is the parent position plus the local position, with no rotation
			// or scale, which Unity applies.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform Find(string path)
		{
			Transform current = this;
			foreach(string part in path.Split('/'))
			{
				Transform next = null;
				foreach(Transform child in current.children)
				{
					if(child.gameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if(next == null) return null;
				current = next;
			}
			return current;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}
}
