/*
 * Pooled food pickup that bobs up and down, swings side to side and carries a ring effect borrowed
 * from the FoodEffect pool. SetPosition borrows the effect. Recover returns the food to foodpool
 * and the effect to its pool, so each SetPosition should be matched by one Recover.
 */
using UnityEngine;

public class FoodBase : PropBase{

	protected GameObject around;
	protected FoodEffect effectPool;

    /// <summary>
    /// The sign gives the bob direction; it flips above y 0.08 going up and below 0.02 going down.
    /// </summary>
    float speed = 0.2f;

	public override void SetPosition (int num)
	{
        // Only num above 3 repositions. Range(-1, 2) yields -1, 0 or 1, so x is parent x plus 0.3,
        // plus 0, or minus 0.3.
        if (num > 3) {
            transform.position = new Vector3(transform.parent.position.x - 0.3f * Random.Range(-1, 2),
                                            transform.parent.position.y,
                                            Config.ENTER_POSITION);
        }
			

		// Looks up the FoodEffect pool once and caches it for later placements.
		if (effectPool == null) {
			effectPool = GameObject.Find("FoodEffect").GetComponent<FoodEffect>();
		}
		around = effectPool.Assign();
	}
    
	public override void Recover(){
		base.Recover ();
		pool.foodpool[int.Parse(name)].Enqueue(this.gameObject);
		effectPool.OnRecover(around);
	}
	
	void Update () {
        if (!Config.Pause) {
            Move();
        }
	}
	
	void Move(){
        if (speed > 0) {
            if (transform.position.y > 0.08f) {
                ChangeSpeed();
            }
        }

        if (speed < 0) {
            if (transform.position.y < 0.02f) {
                ChangeSpeed();
            }
        }
		
        transform.Translate(0,Time.deltaTime*speed, 0);

		// Yaw swings between -40 and 40 degrees at 80 degrees per second.
		transform.eulerAngles = new Vector3(0,Mathf.PingPong(Time.time*80, 80)-40, 0);
		Around();
	}
	
	private void Around(){
		if (around != null) {
			// The ring follows the food at ground height, spins 180 degrees per second and
			// stretches its y scale between 1 and 3.
			around.transform.position = new Vector3(transform.position.x,0,transform.position.z);
            around.transform.Rotate(Vector3.up*Time.deltaTime* 180);
            around.transform.localScale = new Vector3(1.0f, Mathf.PingPong(Time.time * 3, 2) + 1, 1.0f);
		}
	}
	
	private void ChangeSpeed(){
        speed = -speed;
	}
}
