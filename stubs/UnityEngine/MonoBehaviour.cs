// Stand-in for UnityEngine.MonoBehaviour: Unity cannot run here.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach(Coroutine c in Engine.coroutines)
			{
				if(c.routine == routine) c.owner = null;
			}
		}

		public void Invoke(string methodName, float time)
		{
			// The delayed call goes out as a SendMessage to the whole GameObject, so every
			// component with a method of that name runs; Unity's Invoke calls only this
			// behaviour's method.
			Engine.invokes.Add(new KeyValuePair<float, System.Action>(Time.time + time, () => gameObject.SendMessage(methodName, null)));
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			stack.Push(routine);
		}

		// Runs the routine to its next yield; false once it has ended.
		internal bool Step()
		{
			if(owner == null || stack.Count == 0) return false;
			if(Time.time < resumeTime) return true;
			while(stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if(!top.MoveNext())
				{
					stack.Pop();
					continue;
				}
				if(top.Current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				if(top.Current is WaitForSeconds wait) resumeTime = Time.time + wait.seconds;
				return true;
			}
			return false;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
