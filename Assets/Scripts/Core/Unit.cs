/*
 * A battle unit that counts as alive while hp is above zero.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
	public int hp = 100;

	public bool IsAlive()
	{
		return hp > 0;
	}
}
