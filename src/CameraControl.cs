/*
 * Runs the menu scene's camera. While bUpdate is set, Aciton reads a single touch each frame:
 * drags become yaw changes, and taps send OnTouchHit to the touched collider, which replies
 * through SendMessage to the Hit methods here. Those methods pick a target view Transform and set
 * bmoveto, and MoveTo then eases the camera toward it. Status records the current view, and
 * leftAngle and rightAngle bound how far a drag may go before it flips to another view. Walking
 * through the door, locally or from a Bluetooth peer, fades the light and then loads the game
 * level asynchronously.
 */
using UnityEngine;
using System.Collections;

public class CameraControl : MonoBehaviour {

	public Transform frontView;
	public Transform MapView;
	public Transform ClothesView;
	public Transform OutView;
	public Transform BigMapView;
	public EffectManager effectManager;
	public PayGUI payGUI;
	public BuyFoodGUI buyFoodGUI;
	public BuyClothesGUI buyClothesGUI;
	public BuyMoneyGUI buyMoneyGUI;
	public BuyPlayerGUI buyPlayerGUI;
	public BuyFullversionGUI buyFullversionGUI;
	public Light m_light;	
	public GameObject Door;
	public Renderer sun;
	public GameObject Pepe;
	public GameObject House;
	public Transform mapsroot;
	public GameObject Flag;
	private bool bBigMap=false;
	public SoundControl soundControl;
	
	/// <summary>
	/// Indexed by Config.ROLE_ID for the current player and by the new id in ChangePlayer.
	/// </summary>
	public Avatar[] avatar;
	/// <summary>
	/// Drag tolerance in degrees past the current view's yaw. HitFront resets both to
	/// Config.BAngle; HitSmallMap narrows leftAngle and HitWardrobe narrows rightAngle to
	/// Config.SAngle.
	/// </summary>
	int leftAngle=Config.BAngle;
	int rightAngle=Config.BAngle;	
	
	public SpriteText[] ranksNormal;
	
	public SpriteText[] ranksTimer;
	
	public Transform tr_ranks;
	enum Status
	{front,map,clothes,door,bigmap}
	Status status;
	/// <summary>
	/// Lerp speed used by MoveTo. Each Hit method sets its own value: 5 for the room views, 3 for
	/// the big map, 0.5 for the door and 1 for the first-load glide.
	/// </summary>
	float smoothCamera = 5;
	
	/// <summary>
	/// True while the camera eases toward curTransform. Drags are ignored meanwhile, and Loading
	/// waits for it to clear before it loads the level.
	/// </summary>
	bool bmoveto = false;
	Transform curTransform;
	/// <summary>
	/// World point under the finger when the touch began. HitRay compares against it to tell a tap
	/// from a drag.
	/// </summary>
	Vector3 TouchPos;
	
	/// <summary>
	/// Once set by a door method, Loading replaces touch input for the rest of the scene.
	/// </summary>
	bool bloading = false;
	/// <summary>
	/// Makes the level load start only once.
	/// </summary>
	bool bLevel = true;	
	bool bClothesRo = false;
	Vector3 rem_ClothesRo;
	Transform tr_ClothesRo;
	AsyncOperation async = null;
	public GameObject MapLocks;
	
	/// <summary>
	/// Cleared by every purchase dialog opener, which pauses touch, camera movement and clothes
	/// spin until GoOnUpdate sets it again.
	/// </summary>
	bool bUpdate = true;

	/// <summary>
	/// Shows saved scores and places the flag on the map whose SceneID equals Config.SCENE_ID. Only
	/// the first load glides to the front view after two seconds; later loads snap to it.
	/// </summary>
	void Awake(){
		bReadyPlayer = false;
		bReadyOpponent = false;
		guiOtherStatus.gameObject.active = false;
		guiOtherStatus.text = "Other:Ready";
		InitRank();
		//init Pos
		foreach (Transform tran in mapsroot) {
			if (tran.GetComponent<Map>().SceneID == Config.SCENE_ID) {
				Flag.transform.position = tran.position;
				break;
			}			
		}		
		curTransform = frontView;
		if (Config.bFirstLoad) {
			StartCoroutine(yieldStart());
			Config.bFirstLoad = false;
		} else {
			transform.position = frontView.position;
			transform.eulerAngles = frontView.eulerAngles;
		}
	}
	
	/// <summary>
	/// Each label shows its own GameObject name and the int saved under "NScore" or "TScore" plus
	/// that name, or 0 if nothing is saved. For example, a label named 1 with NScore1 = 420 shows
	/// "1.  420".
	/// </summary>
	void InitRank() {
		foreach (SpriteText sptext in ranksNormal) {
			sptext.Text = sptext.name + ".  " + PlayerPrefs.GetInt("NScore" + sptext.name);
		}
		foreach (SpriteText sptext in ranksTimer) {
			sptext.Text = sptext.name + ".  " +PlayerPrefs.GetInt("TScore" + sptext.name);
		}
	}
	
	void Update() {
		if (bUpdate) {		
			Aciton();
		}	
	}
	
	/// <summary>
	/// Input runs before MoveTo, so a view picked by a touch starts easing in the same frame.
	/// </summary>
	void Aciton() {		
		if (bloading) {
			Loading();
		} else {
			TouchControl();
		}
		MoveTo();	
		ClotheRotation();
	}
	
	/// <summary>
	/// Rotate with Vector3.up turns the item one degree per frame about world up.
	/// </summary>
	void ClotheRotation() {
		if (bClothesRo) {
				tr_ClothesRo.Rotate(Vector3.up,Space.World);
		}
	}
	
	/// <summary>
	/// Only single-finger touches count: Began records a hit point, Moved turns the camera and
	/// Ended tests for a tap.
	/// </summary>
	void TouchControl() {
		if (Input.touchCount == 1) {
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) {				
				TouchBegin(touch);					
			} else if (touch.phase == TouchPhase.Moved) {					 
				TouchMoveControl(touch);				
			} else if (touch.phase == TouchPhase.Ended) {					
				HitRay(touch);				
			}
				
		}
	}
	float ratitionY;
	readonly int ratitionValue = 3;
	/// <summary>
	/// ratitionY projects the drag ten times further than the front view actually turns (200 versus
	/// 20 per screen width), so a view switch fires before the camera visibly reaches the edge. For
	/// example, on a 1000-pixel-wide screen a 50-pixel drag projects +10 degrees while the front
	/// view turns only +1.
	/// </summary>
	void TouchMoveControl(Touch touch) {
		//control ratition
		if (!bmoveto) {
			ratitionY = transform.eulerAngles.y + (touch.deltaPosition.x * 200 / Screen.width);		
			switch (status) {
			case Status.front:
				// A projection past the view's yaw plus leftAngle plus a 3-degree margin goes to
				// the map; one below the yaw minus rightAngle and the margin goes to the wardrobe.
				if (ratitionY > (curTransform.eulerAngles.y + leftAngle+ratitionValue)) {
					HitSmallMap();
				} else if (ratitionY < (curTransform.eulerAngles.y - rightAngle-ratitionValue)) {
					HitWardrobe();
				}
				
				transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + (touch.deltaPosition.x * 20/ Screen.width), 0);
				break;
			case Status.clothes:
				if (ratitionY > (curTransform.eulerAngles.y + leftAngle+ratitionValue)) {
					HitFront();
				}
				if (ratitionY < (curTransform.eulerAngles.y - rightAngle-ratitionValue)) {
					SetCameraRatition(ratitionY);
				}
				// In the wardrobe the yaw is floored at 198 degrees; a projection of 190 becomes
				// 198.
				if (ratitionY >= 198) {
					SetCameraRatition(ratitionY);
				} else {
					SetCameraRatition(198);
				}
				break;
			case Status.map:
				if (ratitionY < (curTransform.eulerAngles.y - rightAngle-ratitionValue)) {
					HitFront();
				}
				
				// In the map view the yaw is capped at 310 degrees.
				if (ratitionY <= 310) {
					SetCameraRatition(ratitionY);
				} else {
					SetCameraRatition(310);
				}
				break;
			default:
				// The door and big map views accept only yaws strictly between 258 and 282; any
				// other projection leaves the camera unchanged.
				if (ratitionY > 258 && ratitionY < 282) {
					SetCameraRatition(ratitionY);
				}
				break;
			}
		}
	}
	
	void SetCameraRatition(float rY){
		transform.eulerAngles = new Vector3(0, rY, 0);
	}
	
	void TouchBegin(Touch touch) {		
		Ray ray = Camera.main.ScreenPointToRay(touch.position);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 100)) {
			TouchPos = hit.point;			
		}	
	}
	
	/// <summary>
	/// Each frame it closes a fraction Time.deltaTime * smoothCamera of the remaining gap. At 60
	/// fps with smoothCamera 5, that is about 8 percent per frame. Motion ends once the camera is
	/// within 0.1 units and the angle between the two Euler vectors is under 0.05 degrees.
	/// </summary>
	void MoveTo(){
		if (bmoveto) {
			transform.position = Vector3.Lerp(transform.position, curTransform.position, Time.deltaTime * smoothCamera);
			transform.eulerAngles = Vector3.Slerp(transform.eulerAngles, curTransform.eulerAngles, Time.deltaTime * smoothCamera);
			if (Vector3.Distance(transform.position, curTransform.position) < 0.1f && Vector3.Angle(transform.eulerAngles, curTransform.eulerAngles) < 0.05f) {
				bmoveto = false;
			}
		}
	}
	
	/// <summary>
	/// A tap counts only when the finger lifts over a point within 0.4 units of where it went down,
	/// so drags that turn the camera do not press anything. Raycasts reach 100 units.
	/// </summary>
	void HitRay(Touch touch ) {		
		//检测是否控制
		Ray ray = Camera.main.ScreenPointToRay(touch.position);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 100)) {
			if (Vector3.Distance(TouchPos, hit.point) < 0.4f)
				hit.collider.SendMessage("OnTouchHit", gameObject);				
		}
	}	

	/// <summary>
	/// Ignored while the big map is open, which is why HitBigMap clears bBigMap before calling
	/// this.
	/// </summary>
	public void HitFront() {				
		if (status == Status.front||bBigMap)
			return;
		soundControl.Play("ACCameraR");
		avatar[Config.ROLE_ID].StartFront();
		rightAngle = Config.BAngle;
		leftAngle=Config.BAngle;
		status = Status.front;
		curTransform = frontView;
		smoothCamera = 5;
		bmoveto = true;
	}
	
	/// <summary>
	/// Turns the avatar to its score pose and narrows only the left tolerance, so the drag back
	/// toward the front switches sooner.
	/// </summary>
	public void HitSmallMap() {
		if (status == Status.map)
			return;
		soundControl.Play("ACCameraR");
		avatar[Config.ROLE_ID].StartScore();
		leftAngle=Config.SAngle;
		status = Status.map;
		curTransform = MapView;
		smoothCamera = 5;
		bmoveto = true;
	}
	
	/// <summary>
	/// Mirror of HitSmallMap for the wardrobe, narrowing only the right tolerance.
	/// </summary>
	public void HitWardrobe() {
		if (status == Status.clothes)
			return;
		soundControl.Play("ACCameraR");
		avatar[Config.ROLE_ID].StartClothes();
		rightAngle =Config.SAngle;
		status = Status.clothes;
		curTransform = ClothesView;
		smoothCamera = 5;
		bmoveto = true;
	}
	
	//P2P
	
	public void SetPlayerReady(string param){
		bReadyPlayer = true;
		guiOtherStatus.text = "Other:Wait";
	}
	
	public void CancelPlayerReady(string param) {
		bReadyPlayer = false;
		guiOtherStatus.text = "Other:Ready";
	}
	
	public void SetOpponentReady(string param){
		bReadyOpponent = true;
		guiOtherStatus.text = "Other:Wait";
	}
	
	public void CancelOpponentReady(string param) {
		bReadyOpponent = false;
		guiOtherStatus.text = "Other:Ready";
	}
	
	/// <summary>
	/// Door sequence run when the peer walks through. It skips the ready check and sends nothing
	/// back, so the two devices do not echo each other.
	/// </summary>
	public void OtherHitDoor(string param) {
		if (status == Status.door)
			return;
		objPromp.SetActiveRecursively(false);
		status = Status.door;
		curTransform = OutView;
		smoothCamera = 0.5f;
		Door.animation.Play();
		bmoveto = true;
		bloading = true;
		soundControl.Stop();
		soundControl.Play("ACOpenDoor");	
		StartCoroutine(yieldOffLight());
		avatar[Config.ROLE_ID].StartSetOut();
			
	}
	
	bool bReadyPlayer;
	bool bReadyOpponent;

	public GameObject objPromp;
	
	public GUIText guiOtherStatus;	
	/// <summary>
	/// With Bluetooth on, the door opens only when both sides are ready, and the peer is told to
	/// run OtherHitDoor. The rest matches that method: the camera glides slowly to OutView, and
	/// bloading hands control to Loading, which loads the game once the camera arrives.
	/// </summary>
	public void HitDoor() {
		if (status == Status.door)
			return;
		GameKitSessionMode gameMode = GameKitBinding.currentSessionMode();
		
		if (Config.bBluetooth) {
				if (bReadyOpponent && bReadyPlayer) {
					GameKitBinding.sendData("MainCamera","OtherHitDoor","Client",false);
				} else
					return;
		}
		objPromp.SetActiveRecursively(false);
		status = Status.door;
		curTransform = OutView;
		smoothCamera = 0.5f;
		Door.animation.Play();
		bmoveto = true;
		bloading = true;
		soundControl.Stop();
		soundControl.Play("ACOpenDoor");
		StartCoroutine(yieldOffLight());
		avatar[Config.ROLE_ID].StartSetOut();
	}
	
	/// <summary>
	/// Stores the chosen scene, flies the flag to the map over one second and plays a fall sound
	/// after 0.8 seconds.
	/// </summary>
	public void HitMap(Map curMap) {
		Setting.SetScene(curMap.SceneID);
		iTween.MoveTo(Flag,curMap.transform.position,1);
		Flag.transform.GetChild(0).gameObject.animation.Play("idle");
		soundControl.PlayWaitTime("ACFall",0.8f);
	}

	/// <summary>
	/// Like every dialog opener below, it enables the GUI, passes it the item and clears bUpdate
	/// until GoOnUpdate runs.
	/// </summary>
	public void HitBuyMap(Map curMap){
		payGUI.enabled = true;
		payGUI.Init(curMap);
		bUpdate = false;
	}
	
	public void HitBuyFood(Foods food){
		buyFoodGUI.enabled = true;
		buyFoodGUI.Init(food);
		bUpdate = false;
	}
	
	public void Unlockmap(Vector3 pos) {
		effectManager.ShowEffect(pos,0);
		iTween.MoveTo(Flag,pos,1);
		Flag.transform.GetChild(0).gameObject.animation.Play("idle");
		soundControl.Play("ACSelectPlayer");
		
	}
	
	/// <summary>
	/// Acts as a toggle: a second hit while open clears bBigMap first, so HitFront is not blocked.
	/// </summary>
	public void HitBigMap(){		
		if (status == Status.bigmap) {
			bBigMap = false;
			HitFront();
			return;			
		}
		soundControl.Play("ACCameraR");
		bBigMap = true;
		status = Status.bigmap;
		curTransform = BigMapView;
		smoothCamera = 3;
		bmoveto = true;
	}
	
	public void HitClothes(GiftBox giftbox){
		soundControl.Play("ACChangeClothes");
		avatar[Config.ROLE_ID].RefreshClothesById(giftbox.ClothesID);
	}
	
	/// <summary>
	/// The height of the ranks panel picks the branch. Above zero plays Ani_RankB, labels SURVIVAL
	/// and stops the sound; otherwise it plays Ani_Rank, labels TIMING and loops the watch sound.
	/// </summary>
	public void HitWatch(){		
		Setting.SetModel();		
		GameObject go = transform.GetChild(0).gameObject;	
		go.active = true;
		if (tr_ranks.position.y > 0) {			
			go.GetComponent<SpriteText>().Text="SURVIVAL";
			tr_ranks.animation.Play("Ani_RankB");
			soundControl.Stop();
		} else {
			go.GetComponent<SpriteText>().Text="TIMING";
			tr_ranks.animation.Play("Ani_Rank");
			soundControl.PlayLoop("ACWatch");			
		}
	}
	
	public void HitChangeBody(BodyBox bodybox){
	}
	
	public void GoOnUpdate() {
		bUpdate = true;
	}
	
	public void HitOnline(){
		soundControl.Play("ACSelectPlayer");
	}
	
	public void HitNoAds(){
		buyFullversionGUI.enabled  =true;
		buyFullversionGUI.Init();
		bUpdate = false;
	}
	
	public void HitMoney(){
		buyMoneyGUI.enabled = true;
		buyMoneyGUI.Init();
		bUpdate = false;
	}
	
	public void HitBuyBody(BodyBox bodybox){				
		buyPlayerGUI.enabled = true;
		buyPlayerGUI.Init(bodybox);
		bUpdate = false;
	}
	
	public void HitBuyClothes(GiftBox gifbox) {
		buyClothesGUI.enabled = true;
		buyClothesGUI.Init(gifbox);
		bUpdate = false;
	}
	
	/// <summary>
	/// Calls ChangeWardrobeEnabled on the current avatar's body box, tells the new avatar whether
	/// the wardrobe view is active, and shows effect 0 at its position.
	/// </summary>
	public void ChangePlayer(int NextID) {		
		soundControl.Play("ACSelectPlayer");
		avatar[Config.ROLE_ID].bodyBox.ChangeWardrobeEnabled();
		if (status == Status.clothes) {
			avatar[NextID].ChangePlayer(true);
		} else {
			avatar[NextID].ChangePlayer(false);
		}
		effectManager.ShowEffect(avatar[NextID].bodyBox.gameObject.transform.position,0);
	}
	
	/// <summary>
	/// Dims the light toward zero and scrolls the sun texture by 0.5 per second. Once the camera
	/// has reached OutView, it starts the level load a single time.
	/// </summary>
	void Loading() {	
		m_light.intensity = Mathf.Lerp(m_light.intensity,0,Time.deltaTime * 5);
		sun.material.SetTextureOffset("_MainTex",new Vector2(Time.time*0.5f,0));

		if (bLevel) {	
			if (!bmoveto) {
				StartCoroutine(nextLevel());
				bLevel = false;			
			}			
		}
	}
	
	IEnumerator nextLevel() {		
		AsyncOperation async = Application.LoadLevelAsync(Config.LEVEL_GAME);
		yield return async;
	}
	
	/// <summary>
	/// Gives the first load a slow glide (speed 1) to frontView after a two-second pause.
	/// </summary>
	IEnumerator yieldStart(){
		yield return new WaitForSeconds(2);
		smoothCamera = 1;
		bmoveto = true;		
	}
		
	IEnumerator yieldOffLight() {
		yield return new WaitForSeconds(0.3f);
	}
	
	/// <summary>
	/// Bluetooth only. The ready toggle tells the peer SetOpponentReady or CancelOpponentReady so
	/// its bReadyOpponent tracks this player, and Disconnect ends the session and hides the status
	/// label.
	/// </summary>
	void OnGUI() {
		if (Config.bBluetooth) {
			if (!guiOtherStatus.gameObject.active)
				guiOtherStatus.gameObject.active = true;
			if (GUI.Button(new Rect(0,0,200,100),btnReady)) {
				if (!bReadyPlayer) {
					btnReady = "Wait";
					bReadyPlayer = true;
					GameKitBinding.sendData("MainCamera","SetOpponentReady","ready",false);
				} else {
					btnReady = "Ready";
					bReadyPlayer = false;
					CancelPlayerReady("cancel");
					GameKitBinding.sendData("MainCamera","CancelOpponentReady","cancel",false);
				}				
			}
			if (GUI.Button(new Rect(400,0,200,100),"Disconnect")) {
				GameKitBinding.invalidateSession();
				guiOtherStatus.gameObject.active = false;
			}
		}
	}
	
	/// <summary>
	/// Caption of the ready button, flipping between Ready and Wait as the player toggles.
	/// </summary>
	string btnReady = "Ready";
	
	
}
