using UnityEngine;

/// <summary>
/// Two-player progress: this player's and the opponent's markers on a track, the leader's in front
/// and the other behind by the gap in score.
/// </summary>
public class BluetoothInfo : MonoBehaviour
{
	public int playerScore;
	public Transform playerMark;
	public Transform opponentMark;
	// The track runs from back to front in screen height; a gap of range points spans it.
	public float front = 0.7f;
	public float back = 0.3f;
	public int range = 1000;

	private int opponentScore;

	public void SetPlayerPosition()
	{
		Place(playerMark, playerScore);
		Place(opponentMark, opponentScore);
	}

	/// <summary>
	/// Sent by the peer with its score.
	/// </summary>
	public void SetOpponentScore(string score)
	{
		opponentScore = int.Parse(score);
		SetPlayerPosition();
	}

	private void Place(Transform mark, int score)
	{
		int lead = Mathf.Max(playerScore, opponentScore) - score;
		float y = front - (front - back) * Mathf.Min(1.0f, (float)lead / range);
		mark.localPosition = new Vector3(mark.localPosition.x, y, mark.localPosition.z);
	}
}
