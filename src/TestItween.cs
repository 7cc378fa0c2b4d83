using UnityEngine;

public class TestItween : MonoBehaviour {

	void Start () {
		// The third argument is time, so the move to (100,100,0) takes 20 seconds.
		iTween.MoveTo (gameObject, new Vector3(100, 100, 0), 20);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
