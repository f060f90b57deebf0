// Stand-ins for Unity's asset types and Resources: Unity cannot run here; there is no art.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// The host registers its prefabs here; a registered GameObject leaves the scene.
		public static void Register(string path, GameObject prefab)
		{
			Engine.roots.Remove(prefab);
			assets[path] = prefab;
		}

		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		// The speaker: prints what it plays.
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}
}
