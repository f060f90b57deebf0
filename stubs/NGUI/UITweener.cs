// Stand-in for NGUI's UITweener (NGUI is a paid Unity asset): animates a value over game time.
using UnityEngine;

/// <summary>
/// Plays once on scaled time only; NGUI's UITweener also loops, ping-pongs and can ignore time
/// scale.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration;
	public float delay;
	public AnimationCurve animationCurve;
	float elapsed;

	protected abstract Vector3 value { get; set; }

	protected static T Begin<T>(GameObject go, float duration, Vector3 to) where T : UITweener, new()
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.from = tween.value;
		tween.to = to;
		tween.duration = duration;
		tween.delay = 0.0f;
		tween.elapsed = 0.0f;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if(elapsed < delay) return;
		float ratio = duration > 0.0f ? System.Math.Min(1.0f, (elapsed - delay) / duration) : 1.0f;
		value = from + (to - from) * (animationCurve == null ? ratio : animationCurve.Evaluate(ratio));
		if(ratio >= 1.0f) enabled = false;
	}
}
