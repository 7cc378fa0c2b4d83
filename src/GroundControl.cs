using UnityEngine;

/// <summary>
/// The moving ground: carries what is parented to it toward the player, counts the distance run
/// (and the clock in timed mode) and places new scenery ahead.
/// </summary>
public class GroundControl : MonoBehaviour
{
	public Statistics statistics;
	public float speed = 3.0f;
	// What power-ups add to the speed.
	public float addition_speed;

	private ScapeManager scapeManager;
	private float distance;
	private float clock;
	private float leftGap;
	private float rightGap;

	void Awake()
	{
		scapeManager = GetComponent<ScapeManager>();
	}

	void Update()
	{
		if (Config.Pause)
		{
			return;
		}

		float move = (speed + addition_speed) * Time.deltaTime;
		transform.Translate(0, 0, -move);

		// The distance counts in hundredths of a unit; the HUD score is this distance.
		distance += move * 100;
		int run = (int)distance;
		distance -= run;
		if (run > 0)
		{
			statistics.addScore(run);
		}

		// The clock counts down in hundredths of a second.
		if (Config.GAME_MODEL == Config.TIMING)
		{
			clock += Time.deltaTime * 100;
			int passed = (int)clock;
			clock -= passed;
			if (passed > 0)
			{
				statistics.ChangeTime(-passed);
			}
		}

		if ((leftGap -= move) <= 0)
		{
			leftGap = scapeManager.SetLeftScapePosition(gameObject, Config.ENTER_POSITION);
		}
		if ((rightGap -= move) <= 0)
		{
			rightGap = scapeManager.SetRightScapePosition(gameObject, Config.ENTER_POSITION);
		}
	}
}
