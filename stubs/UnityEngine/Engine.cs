// Stand-in for Unity's player loop: loads a scene and runs its frames, for the host and the tests.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		static bool loaded;

		// Destroys the old scene, builds the new one, then calls Awake on all, then Start on all.
		public static void Load(Action build)
		{
			foreach(GameObject root in roots.ToArray()) Object.Destroy(root);
			coroutines.Clear();
			invokes.Clear();
			Time.Reset();
			loaded = false;
			build();
			MonoBehaviour[] behaviours = Behaviours();
			// Awake and then Start run here for every behaviour, even on inactive objects or with
			// enabled off; Unity calls neither for an inactive object until it is activated, and
			// it skips Start while a behaviour is disabled.
			foreach(MonoBehaviour b in behaviours) Call(b, "Awake");
			foreach(MonoBehaviour b in behaviours) Begin(b);
			loaded = true;
		}

		// Runs the given seconds of frames at 60 a second.
		public static void Run(float seconds)
		{
			for(int frame = Mathf.RoundToInt(seconds * 60.0f); frame > 0; frame--)
			{
				Time.Advance();
				foreach(MonoBehaviour b in Behaviours())
				{
					if(b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
					Begin(b);
					Call(b, "Update");
				}
				foreach(Coroutine c in coroutines.ToArray())
				{
					if(!c.Step()) coroutines.Remove(c);
				}
				foreach(KeyValuePair<float, Action> due in invokes.ToArray())
				{
					if(due.Key > Time.time) continue;
					invokes.Remove(due);
					due.Value();
				}
			}
		}

		internal static void Added(Component component)
		{
			if(loaded && component is MonoBehaviour b) Call(b, "Awake");
		}

		static MonoBehaviour[] Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject root in roots.ToArray()) list.AddRange(root.GetComponentsInChildren<MonoBehaviour>(true));
			return list.ToArray();
		}

		static void Begin(MonoBehaviour b)
		{
			if(b.started) return;
			b.started = true;
			Call(b, "Start");
		}

		static void Call(MonoBehaviour b, string methodName)
		{
			MethodInfo method = null;
			for(Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
			}
			if(method == null) return;
			try
			{
				method.Invoke(b, null);
			}
			catch(TargetInvocationException e)
			{
				Debug.Log("Exception in " + b.GetType().Name + "." + methodName + ": " + e.InnerException);
			}
		}
	}
}
