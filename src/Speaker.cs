/*
 * Sound toggle whose animation mirrors the audio setting: it plays while Config.bAudio is OPEN and
 * stops otherwise. A tap bounces the button, flips the stored setting through Setting.SetAudio,
 * then brings the animation and sound in line.
 */
using UnityEngine;

public class Speaker : MenuBase {
    public SoundControl soundControl;
    private new Animation   animation;

	// Use this for initialization
	void Awake () {
	    animation = GetComponent<Animation>();
	    animation.wrapMode = WrapMode.PingPong;
    if (Config.bAudio == Config.OPEN) {
            animation.Play("Ani_Speaker");
    } else {
        animation.Stop();
    }
	}

    public override void OnTouchHit(GameObject control) {
        Debug.Log("hit Speaker");
        iTween.PunchPosition(gameObject, iTween.Hash("y", -0.8f, "time", 0.5f));

        Setting.SetAudio();
        if (Config.bAudio == Config.OPEN) {
            animation.Play("Ani_Speaker");
            // In timing mode (gmmode above 0), turning sound back on restarts the ACWatch loop.
            if (PlayerPrefs.GetInt("gmmode") > 0) {
               soundControl.PlayLoop("ACWatch");
            }
        } else {
            animation.Stop();
            soundControl.StopSound();
        }
    }
}
