/*
 * Wardrobe slot for one clothes item, read under the role named by its parent object. At load, a
 * locked item (stored status 0) gets a RetailBrand marker placed 0.4 further along z; otherwise
 * the Clothes object is shown. A tap sends HitBuyClothes while locked and HitClothes afterwards.
 */
using UnityEngine;

public class GiftBox : MenuBase {
    public string DisplayName = string.Empty;
    public GameObject Clothes;
    public bool status = false;
	public int ClothesID;
	private GameObject retailBrand;
    // Use this for initialization
    void Awake() {
		init();
	}
	
	private void init(){
		if (Setting.GetClothesStatus (transform.parent.name, ClothesID) == 0){
			// Resources.Load looks the prefab up by name under a Resources folder.
			retailBrand = Instantiate(Resources.Load("RetailBrand")) as GameObject;
			retailBrand.transform.parent = gameObject.transform;
			retailBrand.transform.position = new Vector3(gameObject.transform.position.x,
                                                         gameObject.transform.position.y,
                                                         gameObject.transform.position.z + 0.4f);
		}else {
            Clothes.active = true;
		}
	}
	
	/// <summary>
	/// Shows the item, hides child 0 and records the unlock under Config.ROLE_NAME.
	/// </summary>
	public void UnLockClothes(){
        Clothes.active = true;
        transform.GetChild(0).gameObject.active = false;
		Setting.SetEnabledClothes(Config.ROLE_NAME, ClothesID);
	}
	
	public override void OnTouchHit(GameObject control) {
		if (Setting.GetClothesStatus (transform.parent.name, ClothesID) == 0){
			control.SendMessage("HitBuyClothes", this);
		}else{
			control.SendMessage("HitClothes", this);
		}
	}
}
