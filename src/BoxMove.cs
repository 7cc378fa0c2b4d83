/*
 * Sideways-moving box. A num below 4 starts it near the parent at speed 0.4..0.5 in a random
 * direction; a higher num uses fixed positions at speed 0.6.
 */
using UnityEngine;

public class BoxMove : BoxActivity {
	
	public override void SetPosition (int num)
	{
        speed = Random.value / 10 + 0.4f;

        if (num < 4) {
            transform.position = new Vector3(transform.parent.position.x + Random.Range(-0.3f, 0.3f),
                                            transform.parent.position.y + 0.02f,
                                            Config.ENTER_POSITION);
            speed = Random.value / 10 + 0.4f;
            LeftOrRight();
        } else {
            // Uses world x rather than parent-relative x: num 4 gives -0.3, and num 5 gives 0.3.
            transform.position = new Vector3(-0.3f + (num - 4) * 0.6f, transform.parent.position.y + 0.02f, Config.ENTER_POSITION);
            speed = 0.6f;
        }
	}
	
	public override void BoxBehavior ()
	{
		PingPong(transform);
	}
}
