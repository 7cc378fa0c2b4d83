using UnityEngine;

public class TestFont : MonoBehaviour {
	public SpriteText stText;
	int i;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Adds one each frame, so it shows frames since the first Update.
		stText.Text = (i++).ToString();
	}
}
