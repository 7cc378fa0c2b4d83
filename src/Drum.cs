/*
 * Obstacle placed in a random lane whatever num is passed, reporting HittedDrum when hit.
 */
using UnityEngine;

public class Drum : BoxBase {

    public override void SetPosition(int num) {
        // Range(1, 4) gives 1..3, so x offsets are -0.3, 0 or +0.3; unlike other boxes, it gets no
        // y lift.
        num = Random.Range(1, 4);
        transform.position = new Vector3(transform.parent.position.x - 0.3f * (2 - num),
                                        transform.parent.position.y,
                                        Config.ENTER_POSITION);
    }
	
	public override void OnHitted(GameObject player){
		player.SendMessage("HittedDrum");
	}
}
