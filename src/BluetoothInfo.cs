using UnityEngine;

public class BluetoothInfo : MonoBehaviour
{
	public int playerScore;

	public void SetPlayerPosition()
	{
	}
}
