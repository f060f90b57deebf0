// Stand-in for NGUI's TweenPosition (NGUI is a paid Unity asset).
using UnityEngine;

public class TweenPosition : UITweener
{
	protected override Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		return Begin<TweenPosition>(go, duration, pos);
	}
}
