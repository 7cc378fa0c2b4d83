// Stand-in for the SpriteText label plug-in: a text label component that keeps its text, colour and size.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color color = Color.white;
	public float characterSize = 1;

	public void SetColor(Color c) { color = c; }
	public void SetCharacterSize(float size) { characterSize = size; }
}
