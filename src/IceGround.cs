/*
 * Makes the children of objGround bob gently. Start turns the ground to a random yaw, then records
 * each child's world position and a random amplitude between 0.01 and 0.07. Update offsets every
 * child from that recorded position each frame.
 */
using UnityEngine;

public class IceGround : MonoBehaviour
{
	public Transform objGround;
	
	private Vector3[] OrigPosition;
	
	private float[] randomPos;
	
	private int counter;

	private void Start()
	{
		Init();
	}
	
	private void Update()
	{
		Effect();
	}
	
	private void Init()
	{
		objGround.eulerAngles = new Vector3(objGround.eulerAngles.x, Random.Range(0, 360), objGround.eulerAngles.z);
		OrigPosition = new Vector3[objGround.childCount];
		randomPos = new float[objGround.childCount];
		counter = 0;
		
		foreach (Transform child in objGround)
		{
			OrigPosition[counter] = child.position;
			randomPos[counter] = Random.Range(0.01f, 0.07f);
			counter++;
		}
	}
	
	private void Effect()
	{
		EffectMove();
	}
	
	private void EffectMove()
	{
		counter = 0;
		
		foreach (Transform child in objGround)
		{
			// The same PingPong value is added on all three axes, so each child moves along a
			// diagonal. With amplitude 0.05 it goes out and back in 1 s (2 × 0.05 / 0.1).
			child.position = new Vector3(Mathf.PingPong(Time.time * 0.1f, randomPos[counter]) + OrigPosition[counter].x, Mathf.PingPong(Time.time * 0.1f, randomPos[counter]) + OrigPosition[counter].y, Mathf.PingPong(Time.time * 0.1f, randomPos[counter]) + OrigPosition[counter].z);
			counter++;
		}
	}
	
	private void EffectEmerge()
	{
	}
}
