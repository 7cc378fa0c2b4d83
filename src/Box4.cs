/*
 * Uses the same lane rule as Box1: x is parent x minus 0.3*(2-num), so num 3 sits 0.3 to the
 * right.
 */
using UnityEngine;

public class Box4 : BoxBase {

    public override void SetPosition(int num) {
        transform.position = new Vector3(transform.parent.position.x - 0.3f * (2 - num),
                                        transform.parent.position.y + 0.02f,
                                        Config.ENTER_POSITION);
    }
}
