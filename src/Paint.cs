using UnityEngine;

/// <summary>
/// Has empty Start and Update, so attaching it adds no behavior.
/// </summary>
public class Paint : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
