/*
 * Pooled prop. A trigger hit calls OnHitted and then Recover, and leaving the view also calls
 * Recover, which deactivates the prop and reparents it under the PoolProp BoxControl.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PropBase : MonoBehaviour {
	protected BoxControl pool;
	void Awake(){
		pool =GameObject.Find ("PoolProp").GetComponent<BoxControl>();
	}
	public virtual void OnHitted(GameObject player){
	}
public virtual void SetPosition(int num)
	{
		// Slot 2 sits at the parent's x. Each slot step moves 0.3, so slot 0 lands at x-0.6.
		transform.position=new Vector3(transform.parent.position.x-0.3f*(2-num),transform.parent.position.y,Config.ENTER_POSITION);
	}

	void OnTriggerEnter(Collider other){
		OnHitted (other.gameObject);
		Recover ();

	}

	void OnBecameInvisible(){
		Recover ();
	}
	public virtual void Recover(){
		gameObject.SetActiveRecursively (false);
		if (pool != null) {
			transform.parent = pool.transform;
		}
	}
	public virtual void OnOver(){
	}
}
