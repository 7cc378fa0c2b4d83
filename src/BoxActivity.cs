/*
 * Base for boxes that move sideways: Update calls the overridable BoxBehavior, which subclasses
 * fill with PingPong or PingPongPos to bounce between x -0.3 and 0.3 at the signed speed.
 */
using UnityEngine;

public class BoxActivity : BoxBase {
	protected float speed;

	void Update () {
		BoxBehavior();
	}
	
	public virtual void BoxBehavior(){}

	public override void SetPosition (int num)
	{
		transform.position = new Vector3 (transform.parent.position.x + Random.Range (-0.3f, 0.3f),
		                                 transform.parent.position.y + 0.02f,
		                                 Config.ENTER_POSITION);
	}
	
	/// <summary>
	/// Translate moves along the box's local x, whereas PingPongPos moves along world x.
	/// </summary>
	public void PingPong(Transform tran){
		JudgeBoundary(tran);
		tran.Translate (Time.deltaTime * speed, 0, 0);
	}
	
	public void PingPongPos(Transform tran){
		JudgeBoundary(tran);
		tran.position = new Vector3(tran.position.x + Time.deltaTime*speed, tran.position.y, tran.position.z);
	}
	
	/// <summary>
	/// Sets the sign with Abs rather than negating, so a box still past a bound on the next frame
	/// keeps heading inward instead of flipping back out.
	/// </summary>
	public void JudgeBoundary(Transform tran){
		if (tran.position.x > 0.3f) {
			speed = -1f*Mathf.Abs(speed);
		}
		
		if (tran.position.x < -0.3f) {
			speed = Mathf.Abs(speed);
		}
	}
	
	/// <summary>
	/// Gives a 50% chance of starting toward the left.
	/// </summary>
	public void LeftOrRight(){
		if (Random.value > 0.5f) {
			speed = -speed;
		}
	}
}
