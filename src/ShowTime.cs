/*
 * Shows a time label by restarting the Ani_ComboShow clip, and hides itself through
 * OnAnimationOver.
 */
using UnityEngine;

public class ShowTime : MonoBehaviour
{
	public SpriteText sp_time;
	
	public void OnAnimationOver()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void disPlayTime(string title)
	{
		sp_time.Text = title;

		animation.Stop();
		animation.Play("Ani_ComboShow");
	}
}
