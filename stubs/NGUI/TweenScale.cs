// Stand-in for NGUI's TweenScale (NGUI is a paid Unity asset).
using UnityEngine;

public class TweenScale : UITweener
{
	protected override Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		return Begin<TweenScale>(go, duration, scale);
	}
}
