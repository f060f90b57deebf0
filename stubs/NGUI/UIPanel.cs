// Stand-in for NGUI's UIPanel (NGUI is a paid Unity asset).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}
