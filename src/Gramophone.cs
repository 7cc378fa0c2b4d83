/*
 * A touchable gramophone that toggles music. Each touch punches it downward, calls
 * Setting.SetMusic, and flips the record animation and its particle emitter, with whether the
 * animation is playing serving as the on/off state.
 */
using UnityEngine;

public class Gramophone : MenuBase {

	Animation ani;
	ParticleEmitter PEmit;
	
	void Awake() {
		ani = transform.GetChild(0).animation;
		ani.wrapMode  = WrapMode.PingPong;	
		PEmit = ani.gameObject.transform.GetChild(0).GetComponent<ParticleEmitter>();
		// Starts the record spinning on load when music is on.
		if (Config.bMusic == Config.OPEN) {
			ani.Play("Ani_Gramophone");	
			PEmit.emit = true;
		}
	}	

	public override void OnTouchHit(GameObject control) {		
		iTween.PunchPosition(gameObject,iTween.Hash("y",-0.8f,"time",0.5f));		
		Setting.SetMusic();
		if (ani.isPlaying) {
			ani.Stop();
			PEmit.emit = false;
		} else {
			ani.wrapMode = WrapMode.PingPong;
			ani.Play("Ani_Gramophone");
			PEmit.emit = true;
		}
	}
}
