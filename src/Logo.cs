/*
 * Plays the splash logo and then loads the menu scene. Start sets the idle clip's speed and works
 * out how long it lasts, and a coroutine plays it after 0.4 seconds and calls PerparationMenu when
 * it ends; a finished touch calls the same method sooner. PerparationMenu sets bRun and schedules
 * LoadMenu half a second later. Meanwhile Update pulls the letter transforms toward this object
 * and spins them at random, and bLoad keeps the level load to one call.
 */
using System.Collections;
using UnityEngine;

public class Logo : MonoBehaviour
{
    public Animation ani;
    public float speed;
    private bool bLoad;
    private bool bRun;
    private float ani_time;
    public Transform[] fonts;
    public Transform[] m_fonts;
    private int counter;
    private Vector3 r_random;
    public GameObject objScene;

    private void Start()
    {
        ani["idle"].speed = speed;
        // Clip length divided by playback speed gives the real duration: a 3-second clip at speed
        // 2 lasts 1.5 seconds.
        ani_time = ani["idle"].length / speed;
        StartCoroutine(yieldStart());
    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                Touch touch = touches[i];
                if (touch.phase == TouchPhase.Ended)
                {
                    PerparationMenu();
                }
            }
        }
        CameraFollow();
        // The letter animation runs only between the first PerparationMenu call and the load.
        if (!bRun || bLoad)
        {
            return;
        }
        counter = 0;
        // fonts and m_fonts are indexed together, so m_fonts needs at least as many entries as
        // fonts.
        while (counter < fonts.Length)
        {
            r_random.x = Random.value;
            r_random.y = Random.value;
            r_random.z = Random.value;
            fonts[counter].position = Vector3.MoveTowards(fonts[counter].position, transform.position, Time.deltaTime * 10f);
            m_fonts[counter].position = Vector3.MoveTowards(m_fonts[counter].position, transform.position, Time.deltaTime * 10f);
            fonts[counter].Rotate(r_random * 20f);
            m_fonts[counter].Rotate(r_random * 20f);
            counter++;
        }
        // Not cumulative: the field of view is recomputed from 60 each frame. At 60 fps t is about
        // 0.5, giving about 80 degrees; at 30 fps or slower t reaches 1, giving 100.
        Camera.main.fieldOfView = Mathf.Lerp(60f, 100f, Time.deltaTime * 30f);
    }

    private void CameraFollow()
    {
        if (!bRun)
        {
            // Until bRun is set, the object orbits the world origin at 15 degrees per second.
            transform.RotateAround(Vector3.zero, Vector3.up, -15f * Time.deltaTime);
        }
    }

    private IEnumerator yieldStart()
    {
        yield return new WaitForSeconds(0.4f);
        ani.Play();
        StartCoroutine(yieldLogo());
    }

    private IEnumerator yieldLogo()
    {
        yield return new WaitForSeconds(ani_time);
        PerparationMenu();
    }

    private IEnumerator yieldPerparate()
    {
        yield return new WaitForSeconds(0.5f);
        LoadMenu();
    }

    private void PerparationMenu()
    {
        // Only the first call schedules the load, so repeated touches and the end-of-animation
        // call share one timer.
        if (!bRun)
        {
            StartCoroutine(yieldPerparate());
        }
        bRun = true;
    }

    private void LoadMenu()
    {
        // Stops any coroutine still waiting, such as yieldLogo.
        StopAllCoroutines();
        if (!bLoad)
        {
            objScene.SetActiveRecursively(false);
            Application.LoadLevel(Config.LEVEL_MENU);
        }
        bLoad = true;
    }
}
