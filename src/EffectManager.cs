/*
 * Plays particle effects from a fixed Emitters array, with each index tied to one effect: 1 bomb,
 * 5 follow, 6 broom, 7 Sk, 8 snow, 10 food and 11 meds. Follow, broom and Sk exclude each other,
 * since starting one closes the other two. Broom, Sk and the pick effects parent their emitter to
 * a target so it moves with it, and closing broom or Sk returns the emitter under objEffect.
 */
using UnityEngine;
using System.Collections;

public class EffectManager : MonoBehaviour {
	
	public GameObject objEffect;
	public ParticleEmitter[] Emitters;
	public GUITexture hudSnow;
	public ExplosionPool ExPool;
	
	/// <summary>
	/// Emitter 1 also turns its BoxCollider on for one second through yieldClose.
	/// </summary>
	public void ShowEffect(Vector3 pos,int ID) {
		Emitters[ID].gameObject.transform.position = pos;
		Emitters[ID].Emit();
		if (ID == 1) {
			Emitters[ID].gameObject.GetComponent<BoxCollider>().enabled = true;
			StartCoroutine(yieldClose(ID));
		}
	}
	
	public void EffectBox(Vector3 pos) {
		ExPool.Explosion(pos);		
	}
	
	public void EffectSnow(){
		Emitters[8].emit = true;
	}
	
	public void CloseSnow() {
		Emitters[8].emit = false;
	}
	
	public void ShowEffect(int ID) {
		Emitters[ID].Emit();
	}
	
	public void EffectFollow() {
		CloseEBroom();
		CloseESk();
		Emitters[5].emit = true;
	}
	
	public void CloseFollow() {
		Emitters[5].emit = false;
	}
	
	public void EffectBroom(Transform tran) {
		CloseFollow();
		CloseESk();
		Emitters[6].transform.position = tran.position;
		Emitters[6].gameObject.transform.parent = tran;
		Emitters[6].emit =true;
	}
	
	/// <summary>
	/// Acts only while emitting, so closing an idle effect leaves its parent as it is.
	/// </summary>
	public void CloseEBroom() {
		if (Emitters[6].emit) {
			Emitters[6].gameObject.transform.parent = objEffect.transform;
			Emitters[6].emit = false;
		}
	}
	
	/// <summary>
	/// The meds and food trails stop emitting after three seconds but stay parented to the target.
	/// </summary>
	public void EffectPickMeds(Transform tran) {
		Emitters[11].transform.position = tran.position;
		Emitters[11].gameObject.transform.parent = tran;
		Emitters[11].emit =true;
		StartCoroutine(yieldPickMeds(3));
	}
	
	public void EffectPickFood(Transform tran) {
		Emitters[10].transform.position = tran.position;
		Emitters[10].gameObject.transform.parent = tran;
		Emitters[10].emit =true;
		StartCoroutine(yieldPickFood(3));
	}
	
	IEnumerator yieldPickFood(float time) {
		yield return new WaitForSeconds(time);
		Emitters[10].emit = false;	
	}
	
	IEnumerator yieldPickMeds(float time) {
		yield return new WaitForSeconds(time);
		Emitters[11].emit = false;	
	}
	
	public void EffectSk(Transform tran) {
		CloseFollow();
		CloseEBroom();
		// Placed 0.1 units toward negative z from the target.
		Emitters[7].transform.position = new Vector3(tran.position.x,tran.position.y,tran.position.z - 0.1f);
		Emitters[7].gameObject.transform.parent = tran;
		Emitters[7].emit = true;
	}
	
	public void CloseESk() {
		if (Emitters[7].emit) {
			Emitters[7].gameObject.transform.parent = objEffect.transform;
			Emitters[7].emit = false;
		}
	}
	
	IEnumerator yieldClose(int ID) {
		yield return new WaitForSeconds(1);
		Emitters[ID].gameObject.GetComponent<BoxCollider>().enabled = false;
	}
	
	public void EffectBomb(Vector3 pos) {
		// Bomb burst 0.12 units above the point, without the collider that ShowEffect(pos, 1)
		// enables.
		Emitters[1].gameObject.transform.position  = new Vector3(pos.x,pos.y+0.12f,pos.z);
		Emitters[1].Emit();
	}
}
