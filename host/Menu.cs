// Level 1, the menu: a house seen from five views (front, map, wardrobe, door, big map) with every menu script.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Everything a menu script reads is assigned here before the method returns. While
	/// Engine.LoadLevelNow builds a level no Awake runs, so when the scripts wake their fields are
	/// already set.
	/// </summary>
	static void Menu()
	{
		Sounds();
		Resources.Register("RetailBrand", new GameObject("RetailBrand"));
		// The front, map and clothes views share one spot and differ only in their last argument.
		// The out view stands 6 further along -x, and the big-map view stands 3 higher than the
		// rest.
		Transform front = View("FrontView", 0, 1, 0, 270), mapView = View("MapView", 0, 1, 3, 300), clothesView = View("ClothesView", 0, 1, -3, 210);
		Transform outView = View("OutView", -6, 1, 0, 270), bigMapView = View("BigMapView", 0, 4, 0, 270);

		GameObject cam = Obj("MainCamera", 0, 1, 0, null, typeof(Camera), typeof(AudioSource), typeof(SoundControl), typeof(CameraControl),
			typeof(PayGUI), typeof(BuyFoodGUI), typeof(BuyClothesGUI), typeof(BuyMoneyGUI), typeof(BuyPlayerGUI), typeof(BuyFullversionGUI), typeof(BuyGUIManager));
		cam.transform.eulerAngles = front.eulerAngles;
		Obj("Mode", 0, 1.5f, 3, cam.transform, typeof(SpriteText)).active = false;
		CameraControl cc = cam.GetComponent<CameraControl>();
		SoundControl sound = cam.GetComponent<SoundControl>();
		List<BuyGUIBase> guis = new List<BuyGUIBase>();
		// Whichever camera components derive from BuyGUIBase start disabled. Each gets its own
		// inactive ground object under the camera, named after its type name plus Ground. They
		// reach buyGuis in the order GetComponents returns them.
		foreach (Component c in cam.GetComponents(typeof(BuyGUIBase)))
		{
			BuyGUIBase gui = c as BuyGUIBase;
			if (gui == null) continue;
			gui.enabled = false;
			gui.menuGround = Obj(c.GetType().Name + "Ground", 0, 0, 1, cam.transform);
			gui.menuGround.active = false;
			guis.Add(gui);
		}
		cam.GetComponent<BuyGUIManager>().buyGuis = guis.ToArray();
		cc.frontView = front;
		cc.MapView = mapView;
		cc.ClothesView = clothesView;
		cc.OutView = outView;
		cc.BigMapView = bigMapView;
		cc.soundControl = sound;
		cc.payGUI = cam.GetComponent<PayGUI>();
		cc.buyFoodGUI = cam.GetComponent<BuyFoodGUI>();
		cc.buyClothesGUI = cam.GetComponent<BuyClothesGUI>();
		cc.buyMoneyGUI = cam.GetComponent<BuyMoneyGUI>();
		cc.buyPlayerGUI = cam.GetComponent<BuyPlayerGUI>();
		cc.buyFullversionGUI = cam.GetComponent<BuyFullversionGUI>();
		// This second camera is disabled and is not named MainCamera, so Camera.main never
		// resolves to it.
		Obj("CameraGift", 0, 0, 0, null, typeof(Camera)).GetComponent<Camera>().enabled = false;
		cc.effectManager = Effects();
		cc.m_light = Obj("Light", 0, 5, 0, null, typeof(Light)).GetComponent<Light>();
		cc.sun = Obj("Sun", 0, 20, 0, null, typeof(Renderer)).GetComponent<Renderer>();
		cc.House = Obj("House", -4, 0, 0, null);
		cc.objPromp = Obj("Prompt", 0, 0, 0, null);
		cc.guiOtherStatus = Obj("OtherStatus", 0.5f, 0.95f, 0, null, typeof(GUIText)).GetComponent<GUIText>();

		// The way the avatars walk: round the house, to the door, out, the dressing pose, the dancing pose.
		Transform way = Obj("WayPoint", 0, 0, 0, null).transform;
		Vector3[] points = { new Vector3(-3, 0, 0), new Vector3(-4.5f, 0, 0), new Vector3(-9, 0, 0), Ahead(clothesView, 1.7f, -1.2f, 4), Ahead(mapView, 1.6f, -1.2f, 4) };
		foreach (Vector3 p in points) Obj("Point", 0, 0, 0, way).transform.position = p;
		// Child order is the waypoint index, so the points must be created in this order. Only the
		// fourth point, the one by the wardrobe view, gets a 30 degree turn about y.
		way.GetChild(3).eulerAngles = new Vector3(0, 30, 0);

		// The door and the front view's buttons.
		cc.Door = Solid("Door", Ahead(front, 0, -0.3f, 4), 0.8f, null, typeof(Door), typeof(Animation));
		Solid("SmallMap", Ahead(front, -1.1f, 1.2f, 4), 0.5f, null, typeof(SmallMap));
		Solid("Wardrobe", Ahead(front, 1.1f, 1.2f, 4), 0.5f, null, typeof(Wardrobe));
		Solid("Online", Ahead(front, -1.1f, -1.4f, 4), 0.5f, null, typeof(Online));
		// The parent is found by name, so the Online object made just above must stay the only
		// object with that name.
		GameObject clicked = Obj("OnlineButton", 0, 0, 0, GameObject.Find("Online").transform, typeof(OnlineEvent));
		// ClickedEnd sits at time 0.5, which is the clip's length, so it fires as the press
		// animation ends, in the same way Popup puts its event at its clip's end.
		Clip(clicked, "Ani_Clicked", 0.5f, "0.5:ClickedEnd");
		Clip(clicked, "Ani_Center", 0.5f);
		Solid("P2P", Ahead(front, -1.1f, -0.6f, 4), 0.5f, null, typeof(P2PConnection));
		Solid("Shop", Ahead(front, 1.1f, -1.4f, 4), 0.5f, null);
		GameObject gram = Solid("Gramophone", Ahead(front, 1.1f, 0.4f, 4), 0.5f, null, typeof(Gramophone));
		GameObject record = Obj("Record", 0, 0, 0, gram.transform);
		Clip(record, "Ani_Gramophone", 1);
		Obj("Notes", 0, 0, 0, record.transform, typeof(ParticleEmitter));
		GameObject speaker = Solid("Speaker", Ahead(front, 1.1f, -0.6f, 4), 0.5f, null, typeof(Speaker));
		Clip(speaker, "Ani_Speaker", 1);
		speaker.GetComponent<Speaker>().soundControl = sound;

		// The rank boards by the Watch: Ani_Rank raises the timing board to where the normal one stood and
		// the normal one out of every view, Ani_RankB the reverse.
		GameObject ranks = Obj("Ranks", -4.5f, -0.5f, -0.6f, null);
		// The clip jumps the parent to movesTo at its end. Raising the parent from y -0.5 to 7.5
		// takes the timer board from world y -6.7 to 1.3, where the normal board stood (-0.5 +
		// 1.8), and sends the normal board to 9.8.
		Clip(ranks, "Ani_Rank", 0.5f).movesTo = new Vector3(-4.5f, 7.5f, -0.6f);
		Clip(ranks, "Ani_RankB", 0.5f).movesTo = new Vector3(-4.5f, -0.5f, -0.6f);
		cc.tr_ranks = ranks.transform;
		cc.ranksNormal = RankBoard("NormalRanks", 1.8f, ranks.transform);
		cc.ranksTimer = RankBoard("TimerRanks", -6.2f, ranks.transform);
		GameObject watch = Solid("Watch", Ahead(front, -1.1f, 0.4f, 4), 0.5f, null, typeof(Watch));
		Clip(Obj("Bells", 0, 0, 0, watch.transform), "Ani_bells", 1);
		// The Watch and CameraControl share this one ranks transform.
		watch.GetComponent<Watch>().tr_ranks = ranks.transform;
		watch.GetComponent<Watch>().soundControl = sound;

		// The shop: purse, foods and the store with its wait sign.
		GameObject money = Solid("Money", Ahead(front, 0, 1.9f, 4), 0.4f, null, typeof(Purse));
		GameObject moneyLabel = Obj("MoneyLabel", 0, 0, 0, money.transform, typeof(SpriteText));
		Clip(moneyLabel, "Ani_ClickMoney", 0.5f);
		string[] foods = { "Radish", "Peach", "Bamboo" };
		SpriteText[] amounts = new SpriteText[3];
		// Radish, Peach and Bamboo get roleID 0 to 2 and stand in a row at x -0.6, 0 and 0.6, at
		// -1.95 in the front view. The amounts array keeps the same order for StoreManager.
		for (int i = 0; i < 3; i++)
		{
			GameObject food = Solid(foods[i], Ahead(front, -0.6f + 0.6f * i, -1.95f, 4), 0.4f, null, typeof(Foods));
			amounts[i] = Obj(foods[i] + "Amount", 0, 0.3f, 0, food.transform, typeof(SpriteText)).GetComponent<SpriteText>();
			food.GetComponent<Foods>().roleID = i;
			food.GetComponent<Foods>().amount = amounts[i];
		}
		Solid("NoAds", Ahead(front, 0, 1.5f, 4), 0.3f, null, typeof(NoAds));
		GameObject store = Obj("Store", 0, 0, 0, null, typeof(StoreManager));
		StoreManager sm = store.GetComponent<StoreManager>();
		sm.totalMoney = moneyLabel.GetComponent<SpriteText>();
		sm.foodsAmount = amounts;
		sm.objWait = Obj("Wait", 0, 0, 2, cam.transform);
		sm.sptTextWait = Obj("WaitText", 0, 0, 0, sm.objWait.transform, typeof(SpriteText)).GetComponent<SpriteText>();
		sm.sptTextWait.Text = "Please wait...";
		// Hides the wait sign and its text together; the sign was placed at 0, 0, 2 under the
		// camera.
		sm.objWait.SetActiveRecursively(false);
		sm.AllFontStyle = new GUIStyle();
		sm.BuyStyle = new GUIStyle();
		sm.ButtonStyle = new GUIStyle();

		// The map view: five maps with their locks, the flag, and the way back to the front.
		Transform maps = Obj("Maps", 0, 0, 0, null).transform;
		for (int i = 1; i <= 5; i++)
		{
			// Maps 1 to 5 stand at x -1.2, -0.6, 0, 0.6 and 1.2, with the odd ones 0.3 higher (i %
			// 2), so the row zigzags. Each map gets its own SceneID, the same price and a lock
			// child.
			Map map = Solid("Map" + i, Ahead(mapView, -1.2f + 0.6f * (i - 1), 0.3f * (i % 2), 4), 0.4f, maps, typeof(Map)).GetComponent<Map>();
			map.SceneID = i;
			map.money = Config.BUY_MAP_MONEY;
			map.maplock = Obj("Lock" + i, 0, 0.2f, 0, map.transform);
		}
		cc.mapsroot = maps;
		cc.MapLocks = Obj("MapLocks", 0, 0, 0, null);
		cc.Flag = Obj("Flag", 0, 0, 0, null);
		Clip(Obj("FlagCloth", 0, 0.3f, 0, cc.Flag.transform), "idle", 1);
		Solid("Front", Ahead(mapView, 0, -1.2f, 4), 0.4f, null, typeof(Front));
		Solid("BigMap", Ahead(bigMapView, 0, 0, 4), 1f, null);

		// The wardrobe: a rack with each role's gift boxes (moved to the chosen role's clothesX), the body boxes, the avatars.
		// The groups stand 5 apart along x, the front camera's line of sight, so the roles not chosen are in no view.
		Transform rack = Obj("Clothes", 0, 0, 0, null).transform;
		cc.avatar = new Avatar[3];
		// There is one array per role, indexed like Roles, and each string joins clothes IDs with
		// colons.
		string[][] constraints = { new[] { "1:2:3", "4:5" }, new[] { "1:2", "6:7" }, new[] { "1:2" } };
		for (int r = 0; r < 3; r++)
		{
			Transform group = Obj(Roles[r], 5 * r, 0, 0, rack).transform;
			for (int id = 1; id <= ClothesCounts[r]; id++)
			{
				// Boxes run five to a row, 0.6 apart, with rows 0.7 apart, and are then shifted 5
				// * r along x. For example, outfit 7 of role 1 falls in column 1 and row 1, so it
				// sits at -0.6 across and 0.1 up in the view, plus 5 on x.
				Vector3 at = Ahead(clothesView, -1.2f + 0.6f * ((id - 1) % 5), 0.8f - 0.7f * ((id - 1) / 5), 4) + new Vector3(5 * r, 0, 0);
				GameObject shown = Obj(Roles[r] + "Clothes" + id, 0, 0, 0, group);
				shown.transform.position = at + new Vector3(0, 0.3f, 0);
				shown.active = false;
				GiftBox box = Solid(Roles[r] + "Gift" + id, at, 0.4f, group, typeof(GiftBox)).GetComponent<GiftBox>();
				box.DisplayName = Roles[r] + " outfit " + id;
				box.Clothes = shown;
				box.ClothesID = id;
			}
			GameObject player = Obj(Roles[r] + "Avatar", 0, 0, 0, null, typeof(Avatar));
			Obj("Body", 0, 0, 0, player.transform);
			// There is one child, C1 to Cn, per outfit, so the child names line up with each
			// GiftBox's ClothesID. RunResources builds the run models the same way.
			for (int id = 1; id <= ClothesCounts[r]; id++) Obj("C" + id, 0, 0.1f, 0, player.transform);
			foreach (string clip in new[] { "run", "jump1", "jump2", "jump3" }) Clip(player, clip, 1);
			Avatar avatar = player.GetComponent<Avatar>();
			avatar.roleID = r;
			avatar.rolename = Roles[r];
			// This is the negative of the group's offset. Moving the rack to clothesX brings that
			// role's group to x 0, in front of the clothes view; for role 2 the group at 10 lands
			// at 0.
			avatar.clothesX = -5 * r;
			avatar.Constraint = constraints[r];
			BodyBox body = Solid(Roles[r] + "Box", Ahead(clothesView, -1 + r, -0.9f, 4), 0.5f, null, typeof(BodyBox), typeof(Animation)).GetComponent<BodyBox>();
			body.Player = avatar;
			body.tran_Clothes = rack;
			avatar.bodyBox = body;
			cc.avatar[r] = avatar;
			player.SetActiveRecursively(false);
		}
		// Pepe holds the same Door object as CameraControl.
		cc.Pepe = Obj("Pepe", -3, 0, 2, null, typeof(PepeAI));
		cc.Pepe.GetComponent<PepeAI>().Door = cc.Door;
	}

	/// <summary>
	/// Builds nine SpriteTexts named 1 to 9, each 0.2 below the last, so row 9 sits 1.6 under the
	/// board's origin. The array index is the rank minus one.
	/// </summary>
	static SpriteText[] RankBoard(string name, float y, Transform parent)
	{
		Transform board = Obj(name, 0, y, 0, parent).transform;
		SpriteText[] ranks = new SpriteText[9];
		for (int i = 0; i < 9; i++) ranks[i] = Obj((i + 1).ToString(), 0, -0.2f * i, 0, board, typeof(SpriteText)).GetComponent<SpriteText>();
		return ranks;
	}
}
