/*
 * Deactivates this object and all its children when OnOver is called.
 */
using UnityEngine;

public class EventCombo : MonoBehaviour
{
	public void OnOver()
	{
		gameObject.SetActiveRecursively(false);
	}
}
