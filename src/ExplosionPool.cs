/*
 * Hands out explosions round-robin; the counter wraps after index 2, so only the first three
 * entries are used.
 */
using UnityEngine;

public class ExplosionPool : MonoBehaviour
{
	private int counter;

	public BoxExplosion[] EPool = new BoxExplosion[3];

	public void Explosion(Vector3 pos)
	{
		EPool[counter].gameObject.active = true;
		EPool[counter].OnExplosion(pos);
		counter++;

		if (counter > 2)
		{
			counter = 0;
		}
	}
}
