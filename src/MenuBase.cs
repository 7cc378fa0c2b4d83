/*
 * Base for touchable menu objects: HitRay sends OnTouchHit with the camera's GameObject,
 * subclasses override it, and the required BoxCollider lets the raycast find them.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MenuBase : MonoBehaviour {
	
	public virtual void OnTouchHit(GameObject control) {
		
	}
}
