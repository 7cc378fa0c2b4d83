using UnityEngine;

/// <summary>
/// Food shop button: it shows the stored food amount for roleID at load, and a tap passes itself to
/// HitBuyFood.
/// </summary>
public class Foods : MenuBase {
	public int roleID;
	public SpriteText amount;
	
	// Use this for initialization
	void Awake () {
        if (amount != null) {
            amount.Text = Setting.GetFood(roleID).ToString();
        }
	}
	
	public override void OnTouchHit(GameObject control){
		control.SendMessage("HitBuyFood", this);
	}
}
