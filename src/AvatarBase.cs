/*
 * Touchable clothing item with category, id and price; a tap sends its own transform to
 * HitClothes.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class AvatarBase : MonoBehaviour {
	public int category;
	public int id;
	public int money;
	public bool able = true;
	
	void Awake () {

	}
	
	public virtual void OnTouchHit(GameObject player){
		player.SendMessage( "HitClothes", transform);
	}
}
