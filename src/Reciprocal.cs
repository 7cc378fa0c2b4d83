/*
 * Shows a countdown: each OnTime advances to the next texture, starting at index 0, and EndTime
 * unpauses the game and hides the display.
 */
using UnityEngine;

public class Reciprocal : MonoBehaviour
{
    public Texture[] texture;
    private int num = -1;

    public void OnTime()
    {
        num++;
        guiTexture.texture = texture[num];
    }

    public void EndTime()
    {
        Config.Pause = false;
        gameObject.active = false;
    }
}
