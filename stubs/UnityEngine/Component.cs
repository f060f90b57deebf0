// Stand-in for UnityEngine.Component: Unity cannot run here.
namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, gameObject is a writable field.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}
}
