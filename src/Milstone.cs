/*
 * Once no camera renders it, the object is detached from its parent and deactivated along with its
 * children.
 */
using UnityEngine;

public class Milstone : MonoBehaviour
{
    private void OnBecameInvisible()
    {
        transform.parent = null;
        gameObject.SetActiveRecursively(false);
    }
}
