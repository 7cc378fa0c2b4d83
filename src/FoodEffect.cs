/*
 * Pools this object's children in a queue. Assign returns the next child, activated, or nullObject
 * when the queue is empty or the dequeued child was already active; in that case the child stays
 * out of the queue. OnRecover parks an active object at y = -10, deactivates it and queues it
 * again, ignoring null and anything named nullObject.
 */
using System.Collections;
using UnityEngine;

public class FoodEffect : MonoBehaviour
{
	public GameObject nullObject;
	
	private Queue EPool;

	private void Awake()
	{
		EPool = new Queue();
		
		foreach (Transform child in transform)
		{
			EPool.Enqueue(child.gameObject);
		}
	}	

	public GameObject Assign()
	{
		if (EPool.Count > 0)
		{
			GameObject effect = EPool.Dequeue() as GameObject;
			
			if (!effect.active)
			{
				effect.active = true;
				return effect;
			}
		}
		
		return nullObject;
	}
	
	public void OnRecover(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		else
		{
			if (obj.name != "nullObject" && obj.active)
			{
				obj.transform.position = new Vector3(0f, -10, 0f);
				obj.active = false;
				EPool.Enqueue(obj);
			}
		}
	}
}
