/*
 * Centres the box on its parent, ignoring num, slightly raised at the entry depth.
 */
using UnityEngine;

public class Box3 : BoxBase {
	
	public override void SetPosition (int num)
	{
        transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y + 0.02f, Config.ENTER_POSITION);
	}
}
