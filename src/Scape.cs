/*
 * Scenery piece set in a slot 0.02 above its parent. Once off screen, it deactivates and queues
 * back into its ScapeManager pool.
 */
using UnityEngine;
public class Scape : MonoBehaviour {
	public ScapeManager scapeManager;

	public string posStatus="f";
	public void SetPosition(int num)
	{
		transform.position=new Vector3(transform.parent.position.x-0.3f*(2-num),transform.parent.position.y+0.02f,Config.ENTER_POSITION);
	}

	void OnBecameInvisible(){
		transform.parent = scapeManager.transform;
		gameObject.SetActiveRecursively (false);
		// The object's name must parse as an integer index into scapepool.
		scapeManager.scapepool [int.Parse(name)].Enqueue (this);

	}
}
