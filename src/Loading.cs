/*
 * Startup script: Start initializes Setting, and LoadMenu loads the menu level and then creates
 * the Game Center manager instance.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	
	public GUIStyle loadingStyle;
	public Texture backgroundTexture;
		
	void Start()
	{
		Setting.Init();
	}
	
	public void LoadMenu() {
		Application.LoadLevel(Config.LEVEL_MENU);
		GenericGameCenterManager.Instance();		
	}
	
	void OnGUI()
	{
	}
}
