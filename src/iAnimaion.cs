using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component changes nothing each frame.
/// </summary>
public class iAnimaion : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
