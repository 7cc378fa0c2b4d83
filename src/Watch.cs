/*
 * Reads the gmmode preference at load. Above zero selects TIMING mode, starts the ACWatch loop,
 * rings the bells and plays Ani_Rank; otherwise it selects NORMAL and plays Ani_RankB. A tap
 * reports HitWatch and toggles the bells.
 */
using UnityEngine;

public class Watch : MenuBase {
    public Transform tr_ranks;
    public SoundControl soundControl;
    Animation ani;    

	// Use this for initialization
	void Awake () {
        ani = transform.GetChild(0).animation;
        if (PlayerPrefs.GetInt("gmmode") > 0) {
            soundControl.PlayLoop("ACWatch");
            ani.wrapMode = WrapMode.PingPong;
            ani.Play("Ani_bells");
            tr_ranks.animation.Play("Ani_Rank");

            Config.GAME_MODEL = Config.TIMING;
        } else {
            tr_ranks.animation.Play("Ani_RankB");
           Config.GAME_MODEL = Config.NORMAL;
        }
	}

    public override void OnTouchHit(GameObject control) {
        control.SendMessage("HitWatch", gameObject);
        // The toggle depends only on whether the bells animation is currently playing.
        if (ani.isPlaying) {
            ani.Stop();
        }else{
            ani.wrapMode = WrapMode.PingPong;
            ani.Play("Ani_bells");
        }
    }
}
