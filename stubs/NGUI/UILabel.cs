// Stand-in for NGUI's UILabel (NGUI is a paid Unity asset).
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public UIFont bitmapFont;
	public int fontSize;
}
