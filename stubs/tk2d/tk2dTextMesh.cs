// Stand-in for 2D Toolkit's tk2dTextMesh (2D Toolkit is a paid Unity asset).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}
