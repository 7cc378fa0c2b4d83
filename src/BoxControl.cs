using System.Collections;
using UnityEngine;

public class BoxControl : MonoBehaviour
{
	public Queue[] proppool;
	public Queue[] foodpool;
}
