/*
 * A streak effect around the player, built from a pool of 50 inactive copies of speedEffectObj
 * under this object. While emit is true, each frame follows the player and schedules one spawn 0.1
 * s later. It also moves active streaks back along their local z at 0.5 units/s and returns those
 * beyond z ±3 to the pool.
 */
using System.Collections;
using UnityEngine;

public class SpeedEffect : MonoBehaviour
{
	public GameObject player;
	
	public GameObject speedEffectObj;
	
	private int amount = 50;
	
	private Queue speedPool = new Queue();
	
	private bool emit = true;

	private void Awake()
	{
		SetPos();

		for (int i = 0; i < amount; i++)
		{
			GameObject speedObj = Instantiate(speedEffectObj) as GameObject;
			speedObj.transform.parent = transform;
			speedPool.Enqueue(speedObj);
			speedObj.active = false;
		}
	}
	
	private void Update()
	{
		// OnClose stops Emit entirely, so active streaks freeze in place; spawns that are already
		// scheduled still happen.
		if (emit == true)
		{
			Emit();
		}
	}
	
	private void SetPos()
	{
		transform.position = player.transform.position;
	}
	
	public void OnLaunch()
	{
		emit = true;
	}
	
	public void OnClose()
	{
		emit = false;
	}
	
	private void Emit()
	{
		SetPos();
		Delay();
		
		foreach (Transform child in transform)
		{
			if (child.gameObject.active)
			{
				if (child.position.z < -3f || child.position.z > 3f)
				{
					child.gameObject.active = false;
					speedPool.Enqueue(child.gameObject);
				}
				else
				{
					child.Translate(0, 0, Time.deltaTime * -0.5f);
				}
			}
		}
	}
	
	private void Delay()
	{
		StartCoroutine(yieldTime(0.1f));
	}
	
	private IEnumerator yieldTime(float time)
	{
		yield return new WaitForSeconds(time);
		
		if (speedPool.Count > 0)
		{
			Vector3 posRange = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(0f, 0.5f));
			// Random x and y in [-1, 1] map to angles in [-30, 90]; for example, 0 gives 30
			// degrees.
			float Angle_X = (posRange.y + 1f) * 60f - 30f;
			float Angle_Y = (posRange.x + 1f) * 60f - 30f;

			Debug.Log("posRange:" + posRange + "   AngleX:" + Angle_X + "  AngleY:" + Angle_Y);
			
			GameObject absSpeed = (GameObject) speedPool.Dequeue();
			absSpeed.transform.position = posRange;
			absSpeed.transform.eulerAngles = new Vector3(Angle_X, Angle_Y, 0f);
			absSpeed.active = true;
		}
	}
}
