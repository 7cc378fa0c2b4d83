using UnityEngine;

/// <summary>
/// The pause and results buttons: enabled by HUD at pause and at game over, it reads touches on
/// the HUD's buttons. It wakes before HUD, which crosses the music and sound buttons while off.
/// </summary>
public class GUIControl : MonoBehaviour
{
	private HUD hud;
	private GUITexture backMenu;
	private SoundControl soundControl;
	// What the music and sound buttons show while on.
	private Texture musicTexture;
	private Texture soundTexture;

	void Awake()
	{
		hud = GetComponent<HUD>();
		backMenu = hud.PauseGroup.transform.FindChild("3zoom_out").guiTexture;
		soundControl = hud.soundControl;
		musicTexture = hud.gui_x_music.texture;
		soundTexture = hud.gui_x_sound.texture;
	}

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase != TouchPhase.Began)
			{
				continue;
			}

			if (Hit(hud.gui_goon, touch))
			{
				hud.GoOn();
				soundControl.SoundFadeIn();
				enabled = false;
			}
			else if (Hit(hud.gui_replay, touch))
			{
				Application.LoadLevel(Config.LEVEL_GAME);
			}
			else if (Hit(backMenu, touch))
			{
				Application.LoadLevel(Config.LEVEL_MENU);
			}
			else if (Hit(hud.gui_x_music, touch))
			{
				Setting.SetMusic();
				if (Config.bMusic == Config.CLOSE)
				{
					soundControl.StopMusic();
				}
				else
				{
					soundControl.PlayLoopMusic("ACScene" + Config.SCENE_ID);
				}
				hud.gui_x_music.texture = Config.bMusic == Config.CLOSE ? hud.tx_x_music : musicTexture;
			}
			else if (Hit(hud.gui_x_sound, touch))
			{
				Setting.SetAudio();
				if (Config.bAudio == Config.CLOSE)
				{
					soundControl.StopSound();
				}
				hud.gui_x_sound.texture = Config.bAudio == Config.CLOSE ? hud.tx_x_sound : soundTexture;
			}
		}
	}

	private bool Hit(GUITexture button, Touch touch)
	{
		return button.gameObject.active && button.enabled && button.HitTest(touch.position);
	}
}
