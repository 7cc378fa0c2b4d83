using UnityEngine;

public class GUIControl : MonoBehaviour
{
}
