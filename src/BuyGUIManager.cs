/*
 * Holds references to the purchase popups in an Inspector-filled array and has no logic of its
 * own.
 */
using UnityEngine;

public class BuyGUIManager : MonoBehaviour 
{
	public BuyGUIBase[] buyGuis;
}
