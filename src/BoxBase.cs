/*
 * Pooled obstacle: Recover parses the object's name as an index into proppool, so the name must be
 * numeric.
 */
using UnityEngine;

public class BoxBase : PropBase {
    
	public override void Recover(){
		base.Recover ();
		pool.proppool[int.Parse(name)].Enqueue(this.gameObject);
	}
	
	public override void OnHitted(GameObject player){
		player.SendMessage("HittedBox");
	}
}
