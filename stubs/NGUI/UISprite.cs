// Stand-in for NGUI's UISprite (NGUI is a paid Unity asset).
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public float fillAmount = 1.0f;
}
