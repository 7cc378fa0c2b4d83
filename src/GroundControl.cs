using UnityEngine;

public class GroundControl : MonoBehaviour
{
	public float addition_speed;
}
