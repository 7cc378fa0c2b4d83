/*
 * Places the box in a lane: x is parent x minus 0.3*(2-num), so num 2 centres it and num 1 is 0.3
 * left.
 */
using UnityEngine;

public class Box1 : BoxBase {
	public override void SetPosition (int num)
	{
		transform.position = new Vector3 (transform.parent.position.x - 0.3f * (2 - num),
		                                 transform.parent.position.y + 0.02f,
		                                 Config.ENTER_POSITION);
	}
}
