using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so attaching this component adds no runtime behaviour.
/// </summary>
public class TimerModel : MonoBehaviour {

    

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
