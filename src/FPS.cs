/*
 * Averages Time.timeScale / deltaTime over each updateInterval and logs the result: 60 frames of
 * 1/60 s at scale 1 give 3600 / 60 = 60 FPS.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
	private float accum;
	
	private int frames;
	
	private float timeleft;
	
	private string m_strFps;
	
	public float updateInterval = 1f;

	private void Awake()
	{
	}
	
	private void Start()
	{
		timeleft = updateInterval;
	}
	
	private void Update()
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
		frames++;

		if (timeleft <= 0.0)
		{
			m_strFps = string.Format("{0:F2} FPS", accum / frames);
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
			Debug.Log("Game FPS: " + m_strFps);
		}
	}
}
