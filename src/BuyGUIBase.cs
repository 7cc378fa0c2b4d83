/*
 * Shared base for the purchase popups. Awake looks up the store, sound, gift camera and effects
 * objects by name, and OnGUI forwards to the GUIShow override. Exit closes the popup by disabling
 * this component, which stops OnGUI, and by hiding menuGround.
 */
using UnityEngine;

public class BuyGUIBase : MonoBehaviour
{
	public GameObject menuGround;
	public Camera cameraGift;
	protected StoreManager storeManager;
	protected bool bCanbuy;
	protected SoundControl soundControl;
	protected EffectManager effectManager;
	
	private void Awake()
	{
		storeManager = GameObject.Find("Store").GetComponent<StoreManager>();
		soundControl = Camera.mainCamera.GetComponent<SoundControl>();
        // Replaces any camera assigned in the Inspector with the one on the object named
        // CameraGift.
        cameraGift = GameObject.Find("CameraGift").GetComponent<Camera>();
        effectManager = GameObject.Find("Effects").GetComponent<EffectManager>();
	}
	
	public void Init()
	{
		menuGround.active = true;
		ButtonSound();
	}
	
	void OnGUI()
	{
		GUIShow();
	}
	
	public virtual void GUIShow()
	{
		return;
	}
	
	public void Exit()
	{
		this.enabled = false;
		menuGround.active = false;
		// Reaches GoOnUpdate on any component of this GameObject, so that component can resume
		// after the popup.
		SendMessage("GoOnUpdate");
		ButtonSound();
	}
	
	public void ButtonSound()
	{
		soundControl.Play("ACUIButton");
	}
}
