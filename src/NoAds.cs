/*
 * At load, hides itself and the Online and Shop objects, and turns off colliders on whichever of
 * Radish, Bamboo, Peach and Money exist, so they stop receiving taps.
 */
using UnityEngine;

public class NoAds : MenuBase {
	
	// Use this for initialization
	void Awake () {
        if (!GlobalConfig.AdEnabled) {
            gameObject.SetActiveRecursively(false);
        }


        gameObject.SetActiveRecursively(false);
        // GameObject.Find only sees active objects, so Online and Shop must be active here or the
        // call throws.
        GameObject.Find("Online").SetActiveRecursively(false);
        GameObject.Find("Shop").SetActiveRecursively(false);
        

        GameObject radish = GameObject.Find("Radish");
        GameObject bamboo = GameObject.Find("Bamboo");
        GameObject peach = GameObject.Find("Peach");
        GameObject money = GameObject.Find("Money");
        
        // Each lookup is optional; a missing object is simply skipped.
        if (radish) {
            radish.collider.enabled = false;
        }

        if (bamboo) {
            bamboo.collider.enabled = false;
        }

        if (peach) {
            peach.collider.enabled = false;
        }

        if (money) {
            money.collider.enabled = false;
        }

    }
	
	public override void OnTouchHit(GameObject control) {
		control.SendMessage("HitNoAds", this);
	}
}
