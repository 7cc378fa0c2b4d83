/*
 * Fills the title and score labels and restarts a combo clip. displayComboTitle blanks the score,
 * displaySpecialComboTitle uses the larger clip, and OnAnimationOver deactivates the object tree.
 */
using UnityEngine;

public class ShowCombo : MonoBehaviour
{
	public SpriteText sp_title;
	
	public SpriteText sp_Score;
	
	public void OnAnimationOver()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void displayCombo(string title, string score)
	{
		sp_title.Text = title;
		sp_Score.Text = score;

		PlayAnimation("Ani_ComboShow");
	}
	
	public void displayComboTitle(string title)
	{
		sp_title.Text = title;
		sp_Score.Text = string.Empty;

		PlayAnimation("Ani_ComboShow");
	}
	
	public void displaySpecialComboTitle(string title, string score)
	{
		sp_title.Text = title;
		sp_Score.Text = score;

		PlayAnimation("Ani_ComboBigShow");
	}
	
	private void PlayAnimation(string name)
	{
		// Stopping first makes a repeated call replay the clip from its start.
		animation.Stop();
		animation.Play(name);
	}
}
