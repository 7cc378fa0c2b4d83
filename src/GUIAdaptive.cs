/*
 * Rescales this GUITexture's pixelInset, laid out for GlobalConfig.ScreenSizeTargeted, to the
 * actual screen once on Awake by dividing each value by the target-to-actual ratio. For example, a
 * target width of 960 on a 480-pixel-wide screen halves an x of 100 to 50.
 */
using UnityEngine;

public class GUIAdaptive : MonoBehaviour {

	void Awake () {
		float screenWidth = GlobalConfig.ScreenSizeTargeted.x;
		float screenHeight = GlobalConfig.ScreenSizeTargeted.y;
		float x = guiTexture.pixelInset.x / (screenWidth / Screen.width);
		float y = guiTexture.pixelInset.y / (screenHeight / Screen.height);
		float width = guiTexture.pixelInset.width / (screenWidth / Screen.width);
		float height = guiTexture.pixelInset.height / (screenHeight / Screen.height);
		guiTexture.pixelInset = new Rect(x,y,width,height);
	}
	
}
