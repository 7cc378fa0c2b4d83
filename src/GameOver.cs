/*
 * On load, finds the GameObject named Player and calls NewScore on its Statistics component.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	
	void Awake() {
		Statistics script = GameObject.Find("Player").GetComponent<Statistics>();
		script.NewScore();		
		
	}
}
