/*
 * Finds the scene's T on first read and caches it; a null result is searched again next time.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if(instance == null) instance = (T)FindObjectOfType(typeof(T));
			return instance;
		}
	}
}
