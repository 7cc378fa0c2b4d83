/*
 * Cycles through a fixed pool of score labels: it activates the next one, sets its text and plays
 * Ani_Score, and the index wraps back to 0.
 */
using UnityEngine;

public class ComboEffect : MonoBehaviour
{
	public Transform[] pool;
	
	private int counter;

	public void ShowScore(string score)
	{
		pool[counter].gameObject.active = true;
		pool[counter].gameObject.GetComponent<SpriteText>().Text = score;
		pool[counter].gameObject.animation.Play("Ani_Score");
		counter++;

		if (counter > pool.Length - 1)
		{
			counter = 0;
		}
	}
}
