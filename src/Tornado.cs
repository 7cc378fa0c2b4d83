/*
 * Tornado obstacle that spawns within 0.3 of its parent's x with a speed from 0.3 to 0.7 and sends
 * HittedTorndo when hit.
 */
using UnityEngine;

public class Tornado : BoxActivity {
	public override void SetPosition(int num)
	{
		transform.position=new Vector3(transform.parent.position.x+Random.Range(-0.3f,0.3f),transform.parent.position.y,Config.ENTER_POSITION);
		speed  = Random.Range (0.3f, 0.7f);
		LeftOrRight ();
	}
	public override void BoxBehavior(){
		PingPongPos (transform);
		 // Spins 500 degrees per second around the vertical axis.
		 transform.Rotate(Vector3.up*Time.deltaTime*500);

	}
	
	public override void OnHitted(GameObject player){
		player.SendMessage ("HittedTorndo");

	}
}
