/*
 * Turns touches into lane moves, jumps and pausing for the player, while Config.Pause is false and
 * Config.bTouch is true. Awake splits the screen at one quarter and three quarters of its width. A
 * tap in the left quarter moves one lane left, the right quarter one lane right, and the middle
 * half calls ChangeJump, but a tap in the top-left corner pauses instead. Each lane move shifts x
 * by 0.3 between -0.3 and 0.3, moves the shadow and follow effect, and turns the camera's yaw by 4
 * degrees, which HUD.ShowGameOver later resets.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public PlayerStatus playerStatus;
    public GameObject shadow;
    public Transform followEffect;
    private float fingerLine1;
    private float fingerLine2;
    private GameObject v3_canmera;
    private float leftPosX = -0.3f;
    private float rightPosX = 0.3f;
    private float spacing = 0.3f;

    private void Awake()
    {
        // Integer division: on a 1080-pixel-wide screen the lines fall at 270 and 810.
        fingerLine1 = Screen.width / 4;
        fingerLine2 = Screen.width * 3 / 4;
        v3_canmera = Camera.mainCamera.gameObject;
    }

    private void Update()
    {
        TouchControl();
    }

    private void TouchControl()
    {
        // The pause zone is the top 10 percent of the screen height, or the top 20 percent when
        // ads are enabled, within the leftmost tenth of the width. For example, a height of 1920
        // means y above 1728, or above 1536 with ads.
        float pauseLine = 0.9f;
        if (GlobalConfig.AdEnabled)
        {
            pauseLine = 0.8f;
        }
        if (Input.touchCount > 0 && !Config.Pause && Config.bTouch)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                Touch touch = touches[i];
                if (touch.phase == TouchPhase.Began)
                {
                    if (touch.position.y > Screen.height * pauseLine && touch.position.x < Screen.width / 10)
                    {
                        playerStatus.GamePasue();
                        // Returns at once, so no later touch in this frame is handled after
                        // pausing.
                        return;
                    }
                    if (touch.position.x < fingerLine1)
                    {
                        // The x > leftPosX check keeps the player in the three lanes; at -0.3, a
                        // left tap does nothing.
                        if (transform.position.x > leftPosX)
                        {
                            playerStatus.soundControl.Play("ACPlayerMove");
                            transform.position = new Vector3(transform.position.x - spacing, transform.position.y, transform.position.z);
                            shadow.transform.position = new Vector3(transform.position.x, 0.002f, -2.19f);
                            // The follow effect sits at -0.2 when the player lands in the left
                            // lane and at 0 when back in the middle.
                            if (transform.position.x != 0f)
                            {
                                followEffect.position = new Vector3(-0.2f, followEffect.position.y, followEffect.position.z);
                            }
                            else
                            {
                                followEffect.position = new Vector3(0f, followEffect.position.y, followEffect.position.z);
                            }
                            // Camera yaw turns 4 degrees per lane change, and these turns add up
                            // until ShowGameOver sets the yaw to zero.
                            v3_canmera.transform.eulerAngles = new Vector3(v3_canmera.transform.eulerAngles.x, v3_canmera.transform.eulerAngles.y - 4f, v3_canmera.transform.eulerAngles.z);
                        }
                    }
                    else if (touch.position.x < fingerLine2)
                    {
                        // The middle half of the width triggers a jump in any lane.
                        playerStatus.ChangeJump();
                    }
                    else if (transform.position.x < rightPosX)
                    {
                        // Right-quarter taps move right only while x is below 0.3, mirroring the
                        // left branch.
                        playerStatus.soundControl.Play("ACPlayerMove");
                        transform.position = new Vector3(transform.position.x + spacing, transform.position.y, transform.position.z);
                        shadow.transform.position = new Vector3(transform.position.x, 0.002f, -2.19f);
                        if (transform.position.x != 0f)
                        {
                            followEffect.position = new Vector3(0.2f, followEffect.position.y, followEffect.position.z);
                        }
                        else
                        {
                            followEffect.position = new Vector3(0f, followEffect.position.y, followEffect.position.z);
                        }
                        v3_canmera.transform.eulerAngles = new Vector3(v3_canmera.transform.eulerAngles.x, v3_canmera.transform.eulerAngles.y + 4f, v3_canmera.transform.eulerAngles.z);
                    }
                }
            }
        }
    }
}
