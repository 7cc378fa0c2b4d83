/*
 * Places the box at parent x minus 0.6 plus 0.4 per num, with num capped at 2; num 2 gives +0.2.
 */
using UnityEngine;

public class Box2 : BoxBase {
	
	public override void SetPosition (int num)
	{
        if (num > 2) {
            num = 2;
        }
		transform.position = new Vector3 (transform.parent.position.x - 0.6f + 0.4f * num, transform.parent.position.y+0.02f, Config.ENTER_POSITION);
	}
}
