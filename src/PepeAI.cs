/*
 * Until WalkToDoor is called, the character drifts forward at 0.1 units per second while turning 4
 * degrees per second, tracing a slow circle. After that it faces the door, walks at 1 unit per
 * second, and stops for good within 0.05 units, taking the door's rotation.
 */
using UnityEngine;

public class PepeAI : MonoBehaviour {
	
	public GameObject Door;
	bool bWalkToDoor = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	bool bStop = false;
	// Update is called once per frame
	void Update () {
		if (!bStop) {
			if (!bWalkToDoor) {
				transform.Translate(0,0,Time.deltaTime*0.1f);
				transform.Rotate(0,Time.deltaTime*4,0);
			}else {
				
				transform.Translate(0,0,Time.deltaTime*1);
				if (Vector3.Distance(transform.position,Door.transform.position)<0.05f) {
					transform.eulerAngles = Door.transform.eulerAngles;
					bStop = true;
				}
			}
		}
	}
	
	public void WalkToDoor() {
		transform.LookAt(Door.transform.position);
		bWalkToDoor = true;
	}
}
