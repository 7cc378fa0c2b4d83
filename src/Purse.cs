/*
 * Money display: at load it writes the stored money as "$ " plus the amount into child 0's text,
 * and a tap sends HitMoney and plays the click animation.
 */
using UnityEngine;

public class Purse : MenuBase {
   private SpriteText tm_Money;
    private Animation ani;
    // Use this for initialization
    void Awake() {
		// Child 0 must carry both a SpriteText and an Animation.
		tm_Money = transform.GetChild(0).GetComponent<SpriteText>();
        tm_Money.Text = "$ " + Setting.GetMoney().ToString();
        ani = transform.GetChild(0).GetComponent<Animation>();
	}
	
	public override void OnTouchHit(GameObject control) {
		control.SendMessage("HitMoney");
        ani.Play("Ani_ClickMoney");
	}

}
