/*
 * Drifting ice obstacle. It spawns within 0.3 of its parent's x, gets a speed between 0.2 and 0.3,
 * and sends HittedIce to the player when hit.
 */
using UnityEngine;

public class Ice : BoxActivity {


	public override void SetPosition(int num)
	{
		transform.position=new Vector3(transform.parent.position.x+Random.Range(-0.3f,0.3f),transform.parent.position.y,Config.ENTER_POSITION);
		speed  = Random.value /10 + 0.2f;
		LeftOrRight ();
	}
	public override void BoxBehavior(){
		base.BoxBehavior ();
		PingPong (transform);
		// Subtracting 60 from a 0–120 ping-pong swings the yaw between -60 and 60 degrees.
		transform.eulerAngles = new Vector3 (0, Mathf.PingPong (Time.time *20, 120) -60, 0);
	}

	public override void OnHitted(GameObject player){
		player.SendMessage ("HittedIce");
	}

}
