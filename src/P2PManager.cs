/*
 * Empty component: its Start and Update methods do nothing.
 */
using UnityEngine;

public class P2PManager : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
