/*
 * Helpers for the scene tree and for times kept as strings in the invariant "yyyy-MM-dd HH:mm:ss"
 * format. Time strings are parsed with exactly that format and compared with local DateTime.Now,
 * so they should come from Now or AddSeconds.
 */
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public class Util
{
	const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
	public static bool isShowSystemPopup;

	public static void SetFont(Transform root)
	{
		foreach(UILabel label in root.GetComponentsInChildren<UILabel>(true))
		{
			// Every UILabel under root, inactive ones included, gets UIManager's jpnFont.
			label.bitmapFont = SingletonMono<UIManager>.Instance.jpnFont;
		}
	}

	public static void DestroyChild(Transform parent, bool destroySelf)
	{
		// Children stay until the frame ends, since Object.Destroy is deferred.
		foreach(Transform child in parent) Object.Destroy(child.gameObject);
		if(destroySelf) Object.Destroy(parent.gameObject);
	}

	public static GameObject CreateGameObject(GamePrefabType type, string name)
	{
		return (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + type + "/" + name));
	}

	public static void SetLayer(Transform root, LayerType layer)
	{
		root.gameObject.layer = (int)layer;
		// Recurses through every descendant, depth first.
		foreach(Transform child in root) SetLayer(child, layer);
	}

	public static string Now()
	{
		return DateTime.Now.ToString(TIME_FORMAT, CultureInfo.InvariantCulture);
	}

	public static string AddSeconds(string time, int seconds)
	{
		// ParseExact throws FormatException for any string not in TIME_FORMAT.
		return ParseTime(time).AddSeconds(seconds).ToString(TIME_FORMAT, CultureInfo.InvariantCulture);
	}

	public static int GetRemainSeconds(string time, int seconds)
	{
		if(string.IsNullOrEmpty(time)) return 0;
		// Rounds up and never goes below zero: 0.2 s left gives 1, a past time gives 0, and null
		// or empty gives 0.
		return Math.Max(0, (int)Math.Ceiling((ParseTime(time).AddSeconds(seconds) - DateTime.Now).TotalSeconds));
	}

	public static bool IsOverTime(string time, int seconds)
	{
		return GetRemainSeconds(time, seconds) == 0;
	}

	// The time left as "mm:ss".
	public static string GetDiffTime(string time, int seconds)
	{
		// The minutes part drops whole hours: 600 s shows "10:00", but 3700 s shows "01:40".
		return TimeSpan.FromSeconds(GetRemainSeconds(time, seconds)).ToString(@"mm\:ss");
	}

	static DateTime ParseTime(string time)
	{
		return DateTime.ParseExact(time, TIME_FORMAT, CultureInfo.InvariantCulture);
	}
}
