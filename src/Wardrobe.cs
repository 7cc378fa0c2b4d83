/*
 * Menu button that sends HitWardrobe to the controller when tapped.
 */
using UnityEngine;

public class Wardrobe : MenuBase {
    public override void OnTouchHit(GameObject control) {
        control.SendMessage("HitWardrobe");
    }
}
