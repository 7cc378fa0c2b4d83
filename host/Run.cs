// Level 2, the run: three lanes (x = -0.3, 0, 0.3), the player, the moving ground, the pools, the HUD.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A GUI image at a screen fraction, its rect centred there.</summary>
	static GUITexture Image(string name, float x, float y, float w, float h, Transform parent)
	{
		// The object is made at the parent's origin and then moved to (x, y) in screen fractions.
		// A centred inset of 640 by 960 becomes (-320, -480, 640, 960), so screenRect centres the
		// image on that point.
		GUITexture tex = Obj(name, 0, 0, 0, parent, typeof(GUITexture)).GetComponent<GUITexture>();
		tex.transform.position = new Vector3(x, y, 0);
		tex.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		return tex;
	}

	static GUIText Label(string name, float x, float y, string text, Transform parent)
	{
		GUIText label = Obj(name, 0, 0, 0, parent, typeof(GUIText)).GetComponent<GUIText>();
		label.transform.position = new Vector3(x, y, 0);
		label.text = text;
		return label;
	}

	static SpriteText Text(string name, Transform parent)
	{
		return Obj(name, 0, 0, 0, parent, typeof(SpriteText)).GetComponent<SpriteText>();
	}

	/// <summary>A prefab with its script, a renderer and a box collider of that size.</summary>
	static GameObject Prefab(string name, Type script, float w, float h)
	{
		GameObject go = Obj(name, 0, 0, 0, null, script, typeof(Renderer));
		(go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>()).size = new Vector3(w, h, 0.3f);
		// Out of the scene, the prefab is never updated, found, checked for visibility or tested
		// for triggers; only copies made from it take part.
		Engine.MakePrefab(go);
		return go;
	}

	/// <summary>A pop-up: its script, a clip whose end sends the event, and its labels.</summary>
	static GameObject Popup(string name, Type script, string clip, string evt, Transform parent)
	{
		GameObject go = Obj(name, 0.5f, 0.6f, 0, parent, script);
		// The event sits at time 1, the clip's length, so Animation.Step sends it as the clip
		// reaches its end.
		Clip(go, clip, 1, "1:" + evt);
		return go;
	}

	/// <summary>
	/// Registers under fixed names what the run loads. That is three player models, each with a
	/// Body and one C child per outfit; five scapes, Scape01@MB to Scape05@MB, with five renderers
	/// each; one food texture per role; and the score and timer fonts with materials named mat plus
	/// the font name.
	/// </summary>
	static void RunResources()
	{
		Sounds();
		for (int r = 0; r < 3; r++)
		{
			GameObject role = Obj("Player0" + r, 0, 0, 0, null, typeof(Renderer), typeof(Animation));
			Obj("Body", 0, 0, 0, role.transform);
			for (int id = 1; id <= ClothesCounts[r]; id++) Obj("C" + id, 0, 0.1f, 0, role.transform);
			Resources.Register("Player0" + r, role);
			Resources.Register(Roles[r] + "food", new Texture());
		}
		for (int s = 1; s <= 5; s++)
		{
			GameObject scape = Obj("Scape0" + s + "@MB", 0, 0, 0, null);
			for (int i = 0; i < 5; i++) Obj("Scenery" + i, 0, 0, 0, scape.transform, typeof(Renderer));
			Resources.Register("Scape0" + s + "@MB", scape);
		}
		foreach (string n in new[] { "PRunScore_3", "PRunScore_4", "PRunTimer_3", "PRunTimer_4" })
		{
			Resources.Register(n, new Font());
			Resources.Register("mat" + n, new Material());
		}
	}

	static void Run()
	{
		RunResources();
		GameObject cam = Obj("MainCamera", 0, 0.9f, -3.6f, null, typeof(Camera), typeof(AudioSource), typeof(SoundControl));
		cam.transform.LookAt(new Vector3(0, 0.1f, 2));
		SoundControl sound = cam.GetComponent<SoundControl>();

		// The player with its body, shadow, follow effect, shock wave and the four vehicles.
		Vector3 at = Config.PLAYER_POSITION;
		// The player has a Rigidbody, and Engine.Triggers starts overlap tests only from boxes
		// that have one. Its box is 0.2 wide, so at scale 1 with lanes 0.3 apart, a 0.25-wide Box1
		// in the next lane stays clear (0.1 + 0.125 < 0.3). A Box3 centred in the middle lane
		// reaches a player in either side lane (0.425 + 0.1 > 0.3).
		GameObject player = Obj("Player", at.x, at.y, at.z, null, typeof(PlayerStatus), typeof(PlayerControl), typeof(Statistics), typeof(BoxCollider), typeof(Rigidbody));
		player.GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.3f, 0.3f);
		PlayerStatus ps = player.GetComponent<PlayerStatus>();
		PlayerControl pc = player.GetComponent<PlayerControl>();
		Statistics stats = player.GetComponent<Statistics>();
		ps.objBody = Obj("PlayerBody", 0, 0, 0, player.transform);
		foreach (string v in new[] { "huaban:saoba", "huaban:huaban", "umbrella1", "motor1:motor:polySurface21" }) Obj(v, 0, 0, 0, ps.objBody.transform);
		// One shadow object serves both PlayerStatus and PlayerControl. It starts at the player's
		// x, just above the ground at y 0.002.
		ps.Role_shadow = pc.shadow = Obj("Shadow", at.x, 0.002f, -2.19f, null);
		pc.followEffect = Obj("FollowEffect", 0, 0.1f, at.z, null).transform;
		ps.objShockWave = Obj("ShockWave", 0, 0, 0, player.transform);
		ps.objShockWave.active = false;
		pc.playerStatus = ps;
		// The camera's SoundControl is shared by the player status, the statistics and, further
		// down, the HUD.
		ps.soundControl = stats.soundControl = sound;

		// The ground that carries the scenery, the milestone and the rows.
		GameObject ground = Obj("Ground", 0, 0, 0, null, typeof(ScapeManager), typeof(GroundControl));
		ground.GetComponent<ScapeManager>().ground = ground;
		ground.GetComponent<GroundControl>().statistics = stats;
		ps.groundControl = ground.GetComponent<GroundControl>();
		// The milestone is a child of the ground and has a Renderer, so it gets OnBecameInvisible
		// once it leaves the camera's screen.
		Obj("Milestone", 0.6f, 0, 8, ground.transform, typeof(Milstone), typeof(Renderer));

		GameObject pool = Obj("PoolProp", 0, -5, 0, null, typeof(Data), typeof(BoxControl));
		pool.GetComponent<Data>().statistics = stats;
		BoxControl boxes = pool.GetComponent<BoxControl>();
		boxes.ground = ground;
		// All props share a 0.2 height except Box4 (0.8) and Tornado (0.6). Box1 to Box3 widen
		// from 0.25 through 0.5 to 0.85.
		boxes.props = new[] {
			Prefab("Box1", typeof(Box1), 0.25f, 0.2f), Prefab("Box2", typeof(Box2), 0.5f, 0.2f), Prefab("Box3", typeof(Box3), 0.85f, 0.2f),
			Prefab("Box4", typeof(Box4), 0.25f, 0.8f), Prefab("Bomb", typeof(Bomb), 0.2f, 0.2f), Prefab("BoxMove", typeof(BoxMove), 0.25f, 0.2f),
			Prefab("Ice", typeof(Ice), 0.25f, 0.2f), Prefab("Tornado", typeof(Tornado), 0.25f, 0.6f), Prefab("Drum", typeof(Drum), 0.25f, 0.2f) };
		// Money appears three times, so foods 0 to 2 are all coins. The face values 5 and 1 are
		// set on the second and third, and the first keeps the script's default.
		Type[] pickups = { typeof(Money), typeof(Money), typeof(Money), typeof(Radish), typeof(Hamburger), typeof(Bread), typeof(Milk), typeof(Chocolate),
			typeof(FrenchFries), typeof(Broom), typeof(Skateboard), typeof(Motorcycie), typeof(Umbrella), typeof(MedicalBox) };
		// Each pickup prefab is named after its type and gets a 0.15 square box.
		boxes.foods = Array.ConvertAll(pickups, t => Prefab(t.Name, t, 0.15f, 0.15f));
		boxes.foods[1].GetComponent<Money>().faceValue = 5;
		boxes.foods[2].GetComponent<Money>().faceValue = 1;
		ps.boxManager = boxes;

		// Effects, the pickup rings, the speed lines, the ice, the frame counter and the countdown.
		EffectManager fx = Effects();
		ps.effectManager = fx;
		fx.hudSnow = Image("Snow", 0.5f, 0.5f, 640, 960, null);
		fx.hudSnow.enabled = false;
		fx.ExPool = Obj("ExplosionPool", 0, 0, 0, null, typeof(ExplosionPool)).GetComponent<ExplosionPool>();
		// Three explosions fill EPool slots 0 to 2. Each has four pieces stepping 0.05 in x and y:
		// x runs from -0.1 to 0.05 and y from 0 to 0.15.
		for (int i = 0; i < 3; i++)
		{
			GameObject ex = Obj("Explosion" + (i + 1), 0, 0, 0, fx.ExPool.transform, typeof(BoxExplosion));
			for (int k = 0; k < 4; k++) Obj("Piece", 0.05f * (k - 2), 0.05f * k, 0, ex.transform);
			fx.ExPool.EPool[i] = ex.GetComponent<BoxExplosion>();
		}
		GameObject rings = Obj("FoodEffect", 0, -10, 0, null, typeof(FoodEffect));
		for (int i = 0; i < 20; i++) Obj("Ring", 0, 0, 0, rings.transform).active = false;
		rings.GetComponent<FoodEffect>().nullObject = Obj("nullObject", 0, -10, 0, null);
		GameObject line = Obj("SpeedLine", 0, 0, 0, null);
		Engine.MakePrefab(line);
		SpeedEffect speed = Obj("SpeedEffect", 0, 0, 0, null, typeof(SpeedEffect)).GetComponent<SpeedEffect>();
		speed.player = player;
		speed.speedEffectObj = line;
		IceGround ice = Obj("IceGround", 0, -0.05f, 0, null, typeof(IceGround)).GetComponent<IceGround>();
		ice.objGround = Obj("IcePieces", 0, 0, 0, ice.transform).transform;
		for (int i = 0; i < 3; i++) Obj("Ice" + i, i - 1, 0, 2, ice.objGround);
		Obj("FPS", 0, 0, 0, null, typeof(FPS));
		GUITexture count = Image("Reciprocal", 0.5f, 0.5f, 200, 200, null);
		Reciprocal reciprocal = count.gameObject.AddComponent<Reciprocal>();
		reciprocal.texture = new[] { new Texture { name = "3" }, new Texture { name = "2" }, new Texture { name = "1" } };
		// The countdown clip is 3.1 long, with OnTime at 0, 1 and 2 and EndTime at 3. The event at
		// 0 still fires on the first step, because Play sets the last time just below zero. As the
		// default clip with playAutomatically true, it starts when the object wakes.
		count.gameObject.AddComponent<Animation>().clip = Clip(count.gameObject, "Ani_Reciprocal", 3.1f, "0:OnTime", "1:OnTime", "2:OnTime", "3:EndTime");

		// PlayerStatus and Statistics share the one HUD.
		ps.hud = stats.hud = Hud(ps, sound);
	}

	static HUD Hud(PlayerStatus ps, SoundControl sound)
	{
		GameObject root = Obj("HUD", 0, 0, 0, null, typeof(GUIControl), typeof(HUD));
		// GUIControl starts disabled, so Engine skips its Update and OnGUI until it is enabled.
		root.GetComponent<GUIControl>().enabled = false;
		HUD hud = root.GetComponent<HUD>();
		Transform t = root.transform;
		hud.soundControl = sound;
		hud.playerStatus = ps;

		// The group stands mid-screen, its children placed relative to it: HUD's results offsets assume this.
		hud.hudGroup = Obj("HudGroup", 0.5f, 0.5f, 0, t);
		Transform g = hud.hudGroup.transform;
		hud.gui_score = Label("Score", 0.5f, 0.95f, "0", g);
		hud.gui_HightScore = Label("HighScore", 0.8f, 0.95f, "0", g);
		hud.gui_foodcount = Label("FoodCount", 0.85f, 0.88f, "0", g);
		hud.gui_coincount = Label("CoinCount", 0.85f, 0.84f, "0", g);
		hud.gui_time = Label("Clock", 0.5f, 0.9f, "", g);
		hud.gui_food = Image("FoodIcon", 0.8f, 0.88f, 32, 32, g);
		hud.gui_coins = Image("CoinIcon", 0.8f, 0.84f, 32, 32, g);
		hud.gui_Pause = Image("gui_Pause", 0.05f, 0.96f, 60, 60, g);
		Clip(hud.gui_Pause.gameObject, "Ani_Pause", 0.5f);
		Clip(hud.gui_Pause.gameObject, "Ani_PauseB", 0.5f);
		hud.gui_prompt = Image("Prompt", 0.5f, 0.3f, 300, 60, g);

		hud.bloodGroup = Obj("BloodGroup", 0, 0, 0, t);
		Clip(hud.bloodGroup, "Ani_blood", 0.5f);
		Clip(hud.bloodGroup, "Ani_bloodB", 0.5f);
		hud.gui_headers = Image("Headers", 0.2f, 0.92f, 60, 60, hud.bloodGroup.transform);
		// The bar is drawn right to left: its width is negative, and an empty bar has width 0.
		hud.gui_Blood = Image("Blood", 0.3f, 0.92f, 200, 20, hud.bloodGroup.transform);
		// Image had set the inset to (-100, -10, 200, 20). This replaces it with (100, -10, -200,
		// 20), which covers the same span measured back from the right edge, so a width between
		// -200 and 0 shortens the bar toward its right end.
		hud.gui_Blood.pixelInset = new Rect(100, -10, -200, 20);
		hud.gui_Bloodbox = Image("BloodBox", 0.3f, 0.92f, 210, 26, hud.bloodGroup.transform);
		hud.gui_BloodFlicker = Image("BloodFlicker", 0.5f, 0.5f, 640, 960, hud.bloodGroup.transform);
		hud.gui_BloodFlicker.gameObject.active = false;

		hud.PauseGroup = Obj("PauseGroup", 0, 0, 0, t);
		Transform p = hud.PauseGroup.transform;
		Image("3zoom_out", 0.3f, 0.4f, 120, 80, p);
		hud.gui_goon = Image("gui_goon", 0.7f, 0.4f, 120, 80, p);
		hud.gui_x_music = Image("gui_x_music", 0.3f, 0.6f, 80, 80, p);
		hud.gui_x_music.texture = new Texture { name = "tx_music" };
		hud.gui_x_sound = Image("gui_x_sound", 0.7f, 0.6f, 80, 80, p);
		hud.gui_x_sound.texture = new Texture { name = "tx_sound" };
		hud.PauseGroup.SetActiveRecursively(false);
		// Each toggle starts with its plain texture; the crossed textures are kept on the HUD
		// rather than on any image.
		hud.tx_x_music = new Texture { name = "tx_x_music" };
		hud.tx_x_sound = new Texture { name = "tx_x_sound" };

		hud.OverGroup = Obj("OverGroup", 0, 0, 0, t);
		Transform o = hud.OverGroup.transform;
		hud.gui_replay = Image("gui_replay", 0.5f, 0.2f, 160, 80, o);
		hud.OverInfo = Obj("OverInfo", 0, 0, 0, o);
		hud.sp_gui_OverScore = Text("OverScore", o);
		hud.sp_hight_Score = Text("BestScore", o);
		hud.sp_coins = Text("OverCoins", o);
		hud.sp_foods = Text("OverFoods", o);
		hud.objGameOverMark = Obj("OverMark", 0, 0, 0, o);
		hud.objGameOverMark.transform.localEulerAngles = new Vector3(0, 0, 30);
		hud.OverGroup.SetActiveRecursively(false);
		// NewScore and the game-over image hang from the HUD root rather than from OverGroup, so
		// showing or hiding OverGroup leaves them alone. Each one is hidden on its own.
		hud.gui_NewScore = Image("NewScore", 0.7f, 0.7f, 100, 50, t);
		hud.gui_NewScore.gameObject.active = false;
		hud.gui_GameOverBImage = Image("GameOverImage", 0.5f, 0.7f, 400, 200, t).gameObject;
		hud.gui_GameOverBImage.active = false;
		hud.OverGround = Obj("OverGround", 0, 0, 0, t, typeof(Renderer));
		hud.OverGround.active = false;

		// Pop-ups: the combo, the big combo, the time bonus and penalty, and the score pops.
		hud.showCombo = Popup("Combo", typeof(ShowCombo), "Ani_ComboShow", "OnAnimationOver", t).GetComponent<ShowCombo>();
		hud.showBigCombo = Popup("BigCombo", typeof(ShowCombo), "Ani_ComboBigShow", "OnAnimationOver", t).GetComponent<ShowCombo>();
		foreach (ShowCombo combo in new[] { hud.showCombo, hud.showBigCombo })
		{
			combo.sp_title = Text(combo.name + "Title", combo.transform);
			combo.sp_Score = Text(combo.name + "Count", combo.transform);
			combo.gameObject.SetActiveRecursively(false);
		}
		hud.sp_BigComboScore = Text("BigComboScore", t);
		hud.sp_BigComboScore.gameObject.active = false;
		hud.showTime = Popup("TimeBonus", typeof(ShowTime), "Ani_ComboShow", "OnAnimationOver", t).GetComponent<ShowTime>();
		hud.showTime.sp_time = Text("TimeBonusText", hud.showTime.transform);
		hud.showTime.gameObject.SetActiveRecursively(false);
		hud.punishTime = Popup("TimePenalty", typeof(PunishTime), "Ani_PunishTime", "OnAnimationOver", t).GetComponent<PunishTime>();
		hud.punishTime.sp_time = Text("TimePenaltyText", hud.punishTime.transform);
		hud.punishTime.gameObject.SetActiveRecursively(false);
		hud.comboEffect = Obj("ScorePops", 0, 0, 0, t, typeof(ComboEffect)).GetComponent<ComboEffect>();
		hud.comboEffect.pool = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject pop = Popup("ScorePop" + (i + 1), typeof(EventCombo), "Ani_Score", "OnOver", hud.comboEffect.transform);
			pop.AddComponent<SpriteText>();
			pop.active = false;
			hud.comboEffect.pool[i] = pop.transform;
		}
		hud.P2PManager = Obj("BattleMode", 0, 0, 0, t, typeof(BluetoothInfo)).GetComponent<BluetoothInfo>();
		// The two marks stand side by side at x 0.92 and 0.96, y 0.3, and the whole group starts
		// hidden.
		hud.P2PManager.playerMark = Image("PlayerMark", 0.92f, 0.3f, 30, 30, hud.P2PManager.transform).transform;
		hud.P2PManager.opponentMark = Image("OpponentMark", 0.96f, 0.3f, 30, 30, hud.P2PManager.transform).transform;
		hud.P2PManager.gameObject.SetActiveRecursively(false);
		return hud;
	}
}
