// Builds the scenes "Main", "Shop" and "Ending" as the engine would load them: objects, their
// components, every field the scripts use, and prefabs kept outside the scene.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Host reaches Build through EngineLoop.sceneBuilder. It flags the load, and both Boot and Command
/// run a frame after it, so scripts added here next run in that frame. Each call starts from new
/// objects and sets every script field by hand, in place of serialized references.
/// </summary>
public static class Scenes
{
	// Taps on these script methods go through a button that may be disabled.
	public static readonly Dictionary<string, UIButton> guards = new Dictionary<string, UIButton>();

	/// <summary>
	/// Made again on each Build. The player, enemy, dead-enemy, item-plate and shop-plate scripts
	/// of one scene all get this same UIAtlas.
	/// </summary>
	static UIAtlas atlas;
	static Font enFont;

	public static void Build(string scene)
	{
		// Shop and Ending register no guards. Clearing here stops Host.Tap from checking buttons
		// left over from a Main scene built earlier.
		guards.Clear();
		atlas = Prefab(Obj("Atlas")).AddComponent<UIAtlas>();
		enFont = new Font { name = "EnFont" };
		// Any other name still gets the atlas and font but no scene objects, so Host.Show prints
		// only the scene header.
		if (scene == "Main") BuildMain();
		else if (scene == "Shop") BuildShop();
		else if (scene == "Ending") BuildEnding();
	}

	/// <summary>
	/// The parent is set before the position, and the position is written through
	/// transform.position. Inactive objects are still found by Host.Find, which is how taps reach
	/// windows that start hidden.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Callers keep the object this returns, so later components are added to that object.
	/// </summary>
	static GameObject Prefab(GameObject go) { return EngineLoop.Prefab(go); }

	/// <summary>
	/// The empty default text keeps a label out of Host.Show until a script writes to it.
	/// </summary>
	static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
	{
		UILabel label = Obj(name, parent, active).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Many sprites start with an empty name. Host.Show lists a sprite only once its name is set
	/// and it is enabled.
	/// </summary>
	static UISprite Sprite(GameObject go, string spriteName)
	{
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// Names are se_0 up to se_(count-1). For example, Clips(28) gives se_0 to se_27.
	/// </summary>
	static AudioClip[] Clips(int count)
	{
		var clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = "se_" + i };
		return clips;
	}

	/// <summary>
	/// The camera's AudioSource is read back with GetComponent as mainCameraAudio by the sound and
	/// shop scripts, and Ending plays it directly.
	/// </summary>
	static GameObject Camera()
	{
		GameObject camera = Obj("MainCamera");
		camera.AddComponent<AudioListener>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	/// <summary>
	/// Builds a one-sprite prefab that also carries a DellObject.
	/// </summary>
	static GameObject Effect(string name, string spriteName)
	{
		GameObject go = Prefab(Obj(name));
		Sprite(go, spriteName);
		go.AddComponent<DellObject>();
		return go;
	}

	/// <summary>
	/// Objects are created in this order, and every field is assigned before Build returns. This
	/// matters because scripts such as BattleController read their fields in Awake.
	/// </summary>
	static void BuildMain()
	{
		GameObject root = Obj("UIRoot");
		root.AddComponent<UIRoot>();
		root.AddComponent<UIRoot_Custom>();
		GameObject panel = Obj("UIPanel", root);
		GameObject camera = Camera();
		GameObject effectCamera = Obj("EffectCamera");
		GameObject buttonWindow = Obj("ButtonWindow", panel);

		GameObject soundButton = Obj("SoundButton", buttonWindow);
		GameObject soundButtonImage = Obj("SoundButtonImage", soundButton);
		soundButtonImage.AddComponent<UIButton>().normalSprite = "Buttons_Sound";
		Sprite(soundButtonImage, "Buttons_Sound");
		GameObject soundObj = Obj("SoundController");
		soundObj.AddComponent<AudioSource>();
		SoundController sound = soundObj.AddComponent<SoundController>();
		sound.audioSoce = Clips(28);
		sound.mainCamera = camera;
		sound.soundButton = soundButton;
		sound.mainCameraAudio = camera.GetComponent<AudioSource>();
		sound.lastBattleBGM = new AudioClip { name = "last_battle" };

		// Prefabs
		GameObject damageText = Prefab(Obj("DamageText"));
		// BattleViewController instantiates this prefab as the damage or heal number and writes
		// its UILabel text and color.
		damageText.AddComponent<UILabel>();
		damageText.AddComponent<DellObject>();
		GameObject effect = Effect("Effect", "Effect");
		GameObject stateEffect = Prefab(Obj("StateEffect"));
		Sprite(stateEffect, "State");
		GameObject deadEff = Effect("DeadEffect", "DeadEffect");
		GameObject coin = Prefab(Obj("GoldCoin"));
		Sprite(coin, "Coin");
		coin.AddComponent<Rigidbody>();
		coin.AddComponent<MeshRenderer>().enabled = false;
		GoldCoin goldCoin = coin.AddComponent<GoldCoin>();
		goldCoin.hideEff = Effect("CoinEffect", "CoinEffect");
		goldCoin.goldGetAudio = 20;
		GameObject expText = Prefab(Obj("ExpText"));
		expText.AddComponent<UILabel>();
		expText.AddComponent<TweenPosition>();
		expText.AddComponent<GetExp>();
		GameObject box = Prefab(Obj("TorejarBox"));
		Sprite(box, "TreasureBox");
		box.AddComponent<TorejyarBox>();
		box.AddComponent<DellObject>();

		// Starts inactive under the panel. BattleViewController reaches it through its
		// getItemPlate field.
		GameObject itemPlateObj = Obj("GetItemPlate", panel, false);
		itemPlateObj.AddComponent<Animation>();
		GetItemPlate itemPlate = itemPlateObj.AddComponent<GetItemPlate>();
		itemPlate.text = Label("ItemText", itemPlateObj);
		itemPlate.itemIcon = Sprite(Obj("ItemIcon", itemPlateObj), "");
		itemPlate.atlas = atlas;

		// Before the battle: ADController ends an expired boost before the first wave is made.
		GameObject adMovieButton = Obj("AdMovieButton", buttonWindow);
		Sprite(adMovieButton, "Buttons_Movie");
		GameObject ad = Obj("ADController");
		ad.AddComponent<GoogleMobileAdBanner>();
		ADController adController = ad.AddComponent<ADController>();
		UnityAdsButton adsButton = Obj("UnityAdsButton").AddComponent<UnityAdsButton>();
		adController.unityAdsButton = adsButton;
		adController.adMoviewYesNoWindow = Label("AdMovieYesNoWindow", panel, "Watch a video for EXP x5?", false).gameObject;
		adController.adMovieButton = adMovieButton;
		adController.adMovieArrartWindow = Label("AdMovieArrartWindow", panel, "No video now", false).gameObject;
		adController.EXPBustText = Label("EXPBustText", panel, "EXP x5", false).gameObject;
		adController.soundController = sound;
		adController.getRewardWindow = Label("GetRewardWindow", panel, "EXP x5 for 3 minutes", false).gameObject;
		adsButton.aDController = adController;
		adsButton.adMovieButton = adMovieButton;
		adsButton.soundControler = sound;

		// This object name is the prefix of the guards keys below. Host.Tap looks up the tapped
		// method only on scripts on the named object itself, not on its children.
		GameObject battle = Obj("BattleContrller");
		BattleViewController view = battle.AddComponent<BattleViewController>();
		view.enemyCountLabel = Label("EnemyCount", panel);
		view.damageText = damageText;
		view.effect = effect;
		view.stateEffect = stateEffect;
		view.UIPanel = panel;
		view.getItemPlate = itemPlate;
		// BattleController.Awake reads tyutorealObj, bossButton and mapButton, which are assigned
		// further down.
		BattleController battleController = battle.AddComponent<BattleController>();

		GameObject cutIn = Obj("CutInPlate", panel, false);
		cutIn.AddComponent<CutInPlate>();
		Label("CutInText", cutIn);
		GameObject enemyCutIn = Obj("EnemyCutInPlate", panel, false);
		Label("EnemyCutInText", enemyCutIn);

		for (int i = 0; i < 5; i++)
		{
			// Party slots are spaced 0.15 to the left and stagger by 0.1 in height. For example,
			// Player2 sits at (-0.5, -0.3) and Player3 at (-0.65, -0.2).
			GameObject p = Obj("Player" + i, panel, true, -0.2f - 0.15f * i, -0.3f + 0.1f * (i % 2));
			p.AddComponent<TweenPosition>();
			PlayerControoler player = p.AddComponent<PlayerControoler>();
			player.atlas = atlas;
			player.playerSprite = Sprite(p, "");
			player.playerHP = Obj("PlayerHP" + i, panel).AddComponent<UISlider>();
			player.playerID = i;
			player.buttoleController = battle;
			player.soundControoler = sound;
			player.cutInPlate = cutIn;
			player.skillCoolDownTime = 5;
		}

		var enemies = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Slots 0-3 start active. Slot 4 is the boss, built inactive at (0.5, -0.2), and
			// BattleController.Update switches it on once slots 0-3 have no live enemy. For
			// example, Enemy1 sits at (0.45, -0.2) and Enemy3 at (0.75, -0.2).
			GameObject e = enemies[i] = Obj("Enemy" + i, panel, i < 4, i == 4 ? 0.5f : 0.3f + 0.15f * i, i == 4 ? -0.2f : -0.3f + 0.1f * (i % 2));
			e.AddComponent<TweenPosition>();
			EnemyControoler enemy = e.AddComponent<EnemyControoler>();
			enemy.atlas = atlas;
			enemy.enemySprite = Sprite(e, "");
			enemy.enemyHP = Obj("EnemyHP" + i, panel).AddComponent<UISlider>();
			// Matches the index i that BattleController uses for enemyObj and
			// GlobalParam.LiveEnemyObj.
			enemy.EnemyPosNum = i;
			enemy.soundController = sound;
			enemy.buttoleController = battle;
			enemy.battleViewController = view;
			enemy.TorejarBox = box;
			enemy.ExpText = expText;
			enemy.UIPanel = panel;
			enemy.cutInPlate = enemyCutIn;
			enemy.extraColor = new Color(1, 0.8f, 0, 1);

			// Each slot gets its own hidden DeadEnemy. It is linked both ways, through
			// enemy.deadEnemyTexture and dead.enemyTarget.
			GameObject d = Obj("DeadEnemy" + i, panel, false);
			d.AddComponent<TweenPosition>();
			DeadEnemy dead = d.AddComponent<DeadEnemy>();
			dead.atlas = atlas;
			dead.deadEnemySprite = Sprite(d, "");
			dead.defoltEnemySprite = e;
			dead.deadEff = deadEff;
			dead.enemyTarget = e;
			dead.Gold = coin;
			dead.soundController = sound;
			dead.deadAudioNum = 18;
			enemy.deadEnemyTexture = d;
		}

		EXPBar expBar = Obj("EXPBar", panel).AddComponent<EXPBar>();
		expBar.expText = Label("ExpLabel", panel);
		expBar.goldText = Label("GoldLabel", panel);
		expBar.debuglabel = Label("DebugLabel", panel, "idle check").gameObject;

		// Buttons that scripts switch on and off
		UIButton bossButton = Obj("BossButton", buttonWindow).AddComponent<UIButton>();
		UILabel bossLabel = Label("BossLabel", bossButton.gameObject, "BOSS");
		UIButton mapButton = Obj("MapButton", buttonWindow).AddComponent<UIButton>();
		UILabel mapLabel = Label("MapLabel", mapButton.gameObject, "MAP");
		// Keys are object name plus method, the same string Host.Tap builds. Both the dungeon and
		// the shop taps are tied to mapButton. Awake disables mapButton while the tutorial runs,
		// so both taps report a disabled button until then.
		guards["BattleContrller.BossBattle"] = bossButton;
		guards["BattleContrller.SPDansionBattle"] = mapButton;
		guards["BattleContrller.ShopButton"] = mapButton;

		GameObject tyutoreal = Obj("Tyutoreal", root);
		tyutorealController tyutor = tyutoreal.AddComponent<tyutorealController>();
		GameObject tyutorWindow = Obj("TyutorealWindow", tyutoreal, false);
		tyutorWindow.AddComponent<TweenScale>();
		tyutor.tyutorealWindow = tyutorWindow;
		tyutor.titleLabel = Label("TyutorealTitle", tyutorWindow);
		tyutor.textLabel = Label("TyutorealText", tyutorWindow);
		tyutor.hand = new GameObject[3];
		// Each of the three hands is created, stored and given its sprite in one statement. All
		// three start hidden.
		for (int i = 0; i < 3; i++) Sprite(tyutor.hand[i] = Obj("Hand" + i, panel, false), "Hand");
		tyutor.enFont = enFont;
		tyutor.bossLabel = bossLabel;
		tyutor.mapLabel = mapLabel;
		tyutor.bossButton = bossButton;
		tyutor.mapButton = mapButton;
		tyutor.nomalColor = Color.white;

		// Passes the whole array of five, boss included. BattleController fills only slots 0-3 at
		// Start and leaves slot 4 to Update.
		battleController.enemyObj = enemies;
		battleController.tyutorealObj = tyutoreal;
		battleController.bossButton = bossButton;
		battleController.mapButton = mapButton;

		GameObject turtoreal = Obj("Turtoreal", root);
		TurtorealController turtor = turtoreal.AddComponent<TurtorealController>();
		turtor.texture = Obj("TutorialTexture", panel, false);
		turtor.texture.AddComponent<Animation>();
		turtor.sprite = Sprite(turtor.texture, "T0");
		turtor.buttonObj = Obj("TutorialButtons", panel, false);
		turtor.nextButton = Obj("NextButton", turtor.buttonObj);
		turtor.backButton = Obj("BackButton", turtor.buttonObj);
		turtor.GameStartButton = Obj("GameStartButton", turtor.buttonObj);
		turtor.howtoplatButton = Obj("HowToPlayButton", buttonWindow);
		turtor.TtyutorealPanel = panel;
		turtor.trutorealSize = new[] { 4, 4, 4, 4, 4 };
		// stopButton is the UIButton added to the HowToPlayButton object, not a separate object.
		turtor.stopButton = turtor.howtoplatButton.AddComponent<UIButton>();
		turtor.BackSeet = Obj("BackSeet", panel, false);

		GameObject leaderBoard = Obj("LeaderBoardController");
		// BattleController.BattleClear sends ScorePost to this object after each special-dungeon
		// floor.
		leaderBoard.AddComponent<LeaderBoardController>().rederBordID = "special_dungeon_floor";
		battleController.leaderBoard = leaderBoard;
		Obj("SocialController").AddComponent<SocialController>();
		Obj("ScreenShot").AddComponent<ScreenShot>();

		GameObject statePanel = Obj("PlayerStatePlanel", panel, false);
		PlayerStateWindow window = statePanel.AddComponent<PlayerStateWindow>();
		window.PlayerStatePlanel = statePanel;
		window.effectCamera = effectCamera;
		window.ButtonWindow = buttonWindow;
		window.soundController = sound;
		window.soundButton = soundButton;
		window.admob = ad;
		window.enFont = enFont;
		window.tyutorealHand = Obj("StatusHand", statePanel, false);
		GameObject skillWindow = Obj("SkillDetealWindow", statePanel, false);
		skillWindow.AddComponent<TweenScale>();
		window.skillDetealWindow = skillWindow;
		window.skillNameLabel = new UILabel[3];
		window.skillDetealTextLabel = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			window.skillNameLabel[i] = Label("SkillName" + i, skillWindow);
			window.skillDetealTextLabel[i] = Label("SkillText" + i, skillWindow);
		}
		window.PlayerPlate = new GameObject[5];
		window.skillButton = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Each plate starts hidden inside the hidden state panel. Its playerID matches the
			// Player object of the same index.
			GameObject plateObj = window.PlayerPlate[i] = Obj("PlayerPlate" + i, statePanel, false);
			PlayerStatePlate plate = plateObj.AddComponent<PlayerStatePlate>();
			plate.playerID = i;
			plate.label = new UILabel[9];
			// Nine labels per plate, named Plate{i}Label0 to Plate{i}Label8. Only label 2 gets an
			// Animation.
			for (int k = 0; k < 9; k++) plate.label[k] = Label("Plate" + i + "Label" + k, plateObj);
			plate.label[2].gameObject.AddComponent<Animation>();
			plate.playerSplite = Sprite(Obj("Plate" + i + "Sprite", plateObj), "");
			plate.LevelUPObj = Label("LevelUP" + i, plateObj, "LEVEL UP", false).gameObject;
			plate.LevelUPObj.AddComponent<TweenScale>();
			plate.getNewSkillText = Label("NewSkill" + i, plateObj, "New skill!", false).gameObject;
			plate.soundControoler = sound;
			plate.LevelUPButton = Obj("LevelUPButton" + i, plateObj);
			plate.LevelUPButton.AddComponent<Animation>();
			window.skillButton[i] = Obj("SkillButton" + i, plateObj);
			window.skillButton[i].AddComponent<Animation>();
		}
	}

	static void BuildShop()
	{
		GameObject camera = Camera();
		GameObject shopObj = Obj("ShopController");
		// The shop controller is the one object in this scene tagged GameController.
		shopObj.tag = "GameController";
		shopObj.AddComponent<AudioSource>();
		ShopControoler shop = shopObj.AddComponent<ShopControoler>();
		shop.blackFade = Obj("BlackFade");
		shop.blackFade.AddComponent<TweenAlpha>();
		shop.trarderText = Label("TraderText", shopObj);
		shop.trarderText.gameObject.AddComponent<Animation>();
		shop.mainCamera = camera;
		shop.mainCameraAudio = camera.GetComponent<AudioSource>();
		shop.returnButton = Obj("ReturnButton");
		shop.returnButton.AddComponent<Animation>();
		shop.Grid = Obj("Grid");
		shop.Grid.AddComponent<UIGrid>();
		shop.itemNoneObj = Label("ItemNone", shopObj, "SOLD OUT", false).gameObject;
		shop.haveGoldNum = Label("HaveGold", shopObj);
		shop.audioSoce = new AudioClip { name = "coin" };

		GameObject plateObj = Obj("ShopPlate");
		ShopItemPlate plate = plateObj.AddComponent<ShopItemPlate>();
		plate.itemName = Label("ItemName", plateObj);
		plate.itemText = Label("ItemText", plateObj);
		plate.itemSprite = Sprite(Obj("ItemSprite", plateObj), "");
		plate.price = Label("Price", plateObj);
		plate.price.gameObject.AddComponent<Animation>();
		plate.enFont = enFont;
		plate.atlas = atlas;
		// The plate's fields are all set before it becomes a prefab, and shop.shopPlate keeps that
		// same object.
		Prefab(plateObj);
		shop.shopPlate = plateObj;
	}

	static void BuildEnding()
	{
		GameObject camera = Camera();
		GameObject ending = Obj("EndingSoundController");
		ending.AddComponent<AudioSource>();
		EndingSoundController sound = ending.AddComponent<EndingSoundController>();
		// 24 clips, se_0 to se_23.
		sound.audioSoce = Clips(24);
		sound.mainCamera = camera;
		// The ending music starts while the scene is being built, before any script runs.
		camera.GetComponent<AudioSource>().Play();
	}
}
