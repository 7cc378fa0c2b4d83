/*
 * Plays a short debris burst for reuse. Awake records each child piece's local pose and hides
 * everything. OnExplosion moves the object to a point, picks random spin axes and shows it. Update
 * then flings the pieces for one second, after which OnDisappear puts every piece back and hides
 * the object again.
 */
using System.Collections;
using UnityEngine;

public class BoxExplosion : MonoBehaviour
{
	private bool bExplosion;
	
	private Vector3[] localPos;
	
	private Quaternion[] localRot;
	
	private Vector3[] Axis;
	
	private int counter;

	private void Awake()
	{
		localPos = new Vector3[transform.childCount];
		Axis = new Vector3[transform.childCount];
		localRot = new Quaternion[transform.childCount];
		int num = 0;
		
		// The arrays are indexed in child enumeration order, so children must not be added,
		// removed or reordered after Awake.
		foreach (Transform child in transform)
		{
			localPos[num] = child.localPosition;
			localRot[num] = child.localRotation;
			child.gameObject.active = false;
			num++;
		}

		gameObject.SetActiveRecursively(false);
	}

	private void Update()
	{
		if (bExplosion)
		{
			ExplosionBehavior();
		}
	}
	
	private void ExplosionBehavior()
	{
		counter = 0;
		
		foreach (Transform child in transform)
		{
			// Each piece moves along its rest offset: a piece at local (0.5, 0.3) drifts 10
			// units/s in x and 0.3 units/s in y.
			child.Translate(localPos[counter].x * 20f * Time.deltaTime, localPos[counter].y * 1f * Time.deltaTime, 0f);
			// Spin speed scales with local y, so a piece with y = 0 never rotates.
			child.Rotate(Axis[counter] * Time.deltaTime * 200f * localPos[counter].y);
			counter++;
		}
	}
	
	private void OnInit()
	{
		for (int i = 0; i < Axis.Length; i++)
		{
			Axis[i].x = Random.value;
			Axis[i].y = Random.value;
			Axis[i].z = Random.value;
		}
	}
	
	public void OnExplosion(Vector3 pos)
	{
		OnInit();
		transform.position = pos;
		bExplosion = true;
		gameObject.SetActiveRecursively(true);
		StartCoroutine(yieldDisappear());
	}
	
	public void OnDisappear()
	{
		int num = 0;
		
		foreach (Transform child in transform)
		{
			child.localPosition = localPos[num];
			child.localRotation = localRot[num];
			num++;
		}

		bExplosion = false;
		gameObject.SetActiveRecursively(false);
	}
	
	private IEnumerator yieldDisappear()
	{
		yield return new WaitForSeconds(1f);
		OnDisappear();
	}
}
