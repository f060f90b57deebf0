// Stand-in for NGUI's UIGrid (NGUI is a paid Unity asset): lays its children out in a row or a column.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public enum Sorting
	{
		None,
		Alphabetic
	}

	public float cellWidth = 200.0f;
	public float cellHeight = 200.0f;
	public Arrangement arrangement;
	public Sorting sorting;
	public bool animateSmoothly;
	public bool hideInactive = true;

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		foreach(Transform child in transform)
		{
			if(!hideInactive || child.gameObject.activeSelf) list.Add(child);
		}
		if(sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));
		for(int i = 0; i < list.Count; i++)
		{
			// animateSmoothly is ignored here, whereas NGUI springs the children into place.
			if(arrangement == Arrangement.Horizontal) list[i].localPosition = new Vector3(i * cellWidth, 0.0f, 0.0f);
			else list[i].localPosition = new Vector3(0.0f, -i * cellHeight, 0.0f);
		}
	}
}
