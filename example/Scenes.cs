// Unity's part that its scenes and prefabs would hold: the objects each scene starts with, their
// names and tags, and the references between them. No game logic lives here.
using System;
using EVP;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Must equal the path SubMenusManager.SwitchMenu loads from, which that method writes out as
	/// its own literal.
	/// </summary>
	public const string SubMenus = "MenusNew/SubMenusNew/";
	public static readonly string[] LevelScenes = { "LevelsDemoDay", "Levels_Industrial", "LevelsDemoNight", "Levels_Hill" };

	/// <summary>The scenes in build order, and the sub-menu prefabs.</summary>
	public static void Register()
	{
		// Scenes are added in build order, so MenusScene is index 0 and Loading is index 1, the
		// index MenuManager.SwitchNextMenu passes to LoadScene. Loading builds nothing because the
		// LOADING sub-menu loads the level.
		Engine.AddScene("MenusScene", BuildMenusScene);
		Engine.AddScene("Loading", () => { });
		foreach (string scene in LevelScenes)
			Engine.AddScene(scene, BuildLevelScene);

		// Each prefab name must be a GameManager.GameState name, since SubMenusManager builds the
		// path from the state. A renamed state opens no sub-menu, and a state with no prefab here
		// only closes the open one.
		Prefab("IAP_Result", go => go.AddComponent<IAPResultHandler>().msg = Label("Message", go));
		Prefab("NoVideoAvailable", go => Label("Message", go, "No video available right now."));
		Prefab("LEVELENJOY", go => go.AddComponent<LevelEnjoyMenuEventListner>());
		Prefab("NEWVEHICLEUNLOCKED", go => go.AddComponent<NewVehicleUnlockedListner>());
		Prefab("NEWEPISODEUNLOCKED", go => go.AddComponent<NewEpisodeUnlocked>().lblEpisodeName = Label("EpisodeName", go));
		Prefab("OUTOFCOINS", go =>
		{
			go.tag = "LevelBuyCoin";
			go.AddComponent<LevelBuyCoinListener>().msgLabel = Label("Message", go, "Not enough coins. Buy some?");
		});
		Prefab("LOADING", go =>
		{
			LoadingMenuEventListner loading = go.AddComponent<LoadingMenuEventListner>();
			loading.spinner = Make("Spinner", go);
			loading.tapToStart = Make("TapToStart", go, false);
			// addMessage holds the label's GameObject, not the UILabel.
			loading.addMessage = Label("AdMessage", go, "Ads keep the game free").gameObject;
		});
		Prefab("STORE", go =>
		{
			StoreMenuEventListner store = go.AddComponent<StoreMenuEventListner>();
			store.coinslbl = Label("Coins", go);
			// Five packs, Pack1 to Pack5, each pairing a coin label with a price label;
			// arrayOfCoins[i] is pack i + 1.
			store.arrayOfCoins = new CoinsDetail[5];
			for (int i = 0; i < 5; i++)
				store.arrayOfCoins[i] = new CoinsDetail { PackageCoinslbl = Label("Pack" + (i + 1) + "Coins", go), packageAmountlbl = Label("Pack" + (i + 1) + "Price", go) };
		});
		Prefab("LEVELSETTINGS", go =>
		{
			LevelSettingsMenuEventListner settings = go.AddComponent<LevelSettingsMenuEventListner>();
			settings.coinsLabel = Label("Coins", go);
			settings.soundBtn = Sprite("SoundBtn", go);
			settings.soundBtn.AddComponent<UIPlaySound>().enabled = false;
			settings.steerControl = Sprite("SteerControl", go);
			settings.tiltControl = Sprite("TiltControl", go);
			settings.touchControl = Sprite("TouchControl", go);
		});
		Prefab("LEVELCOMPLETE", go =>
		{
			LevelCompleteMenuLocalize complete = go.AddComponent<LevelCompleteMenuLocalize>();
			complete.levelCompleteCash = Label("LevelCash", go);
			complete.timeBonusCash = Label("TimeBonus", go);
			complete.totalCash = Label("TotalCash", go);
			complete.totaldriftScore = Label("DriftScore", go);
			complete.nextBtn = Make("NextBtn", go);
			complete.homeBtn1 = Make("HomeBtn", go);
			complete.homebtn2 = Make("HomeBtn2", go);
			complete.Star1Filled = Make("Star1", go);
			complete.Star2Filled = Make("Star2", go);
			complete.Star3Filled = Make("Star3", go);
		});
	}

	/// <summary>
	/// One root object per manager, then the panels, carousel, car stand and banner. Of the three
	/// panels only MainMenu starts active, and MenuManager.Start shows index 0 and enters its
	/// state.
	/// </summary>
	static void BuildMenusScene()
	{
		Make("GameManager").AddComponent<GameManager>();
		GameObject soundObject = Make("SoundManager");
		// Music plays on the SoundManager object's own AudioSource, which PlaySound reaches
		// through GetComponent. Effects get a separate source on a child, so both can play at
		// once.
		soundObject.AddComponent<AudioSource>().clip = Clip("Music");
		SoundManager sound = soundObject.AddComponent<SoundManager>();
		sound.gamePlayEffectsSource = Make("Effects", soundObject).AddComponent<AudioSource>();
		sound.buttonClickSound = Clip("ButtonClick");
		sound.vehicleStartSound = Clip("VehicleStart");
		sound.applauseSound = Clip("Applause");
		sound.iapSuccessSound = Clip("IAPSuccess");
		sound.levelSuccessSound = Clip("LevelSuccess");
		sound.levelFailSound = Clip("LevelFail");
		sound.hornSound = Clip("Horn");
		Make("SubMenusManager").AddComponent<SubMenusManager>();
		MenuManager menuManager = Make("MenuManager").AddComponent<MenuManager>();
		Make("GAManager").AddComponent<GAManager>();
		Make("AdsManager").AddComponent<AdsManager>();
		Make("StoreManager").AddComponent<StoreManager>();

		GameObject menus = Make("Menus");
		MainMenuEventListner main = menus.AddComponent<MainMenuEventListner>();
		GameObject mainPanel = Make("MainMenu", menus);
		main.coinsLabel = Label("Coins", mainPanel);
		main.SocialBtn = Sprite("SocialBtn", mainPanel, "share-up");
		main.SocialBtn.AddComponent<BoxCollider>();
		main.socialPanel = Make("SocialPanel", mainPanel);
		main.unlockAllBtn = Make("UnlockAllBtn", mainPanel);
		main.restoreBtn = Make("RestoreBtn", mainPanel);
		// The unlock popup hangs off Menus rather than a panel, so MenuManager's switching does
		// not hide or show it.
		main.modeunlockPopup = Make("ModeUnlockPopup", menus, false);

		GameObject modePanel = Make("ModeSelection", menus, false);
		main.FunlockSprite = Make("FunLock", modePanel);
		main.KidslockSprite = Make("KidsLock", modePanel);
		main.InvinciblelockSprite = Make("InvincibleLock", modePanel);
		main.FreelockSprite = Make("FreeLock", modePanel);
		main.FreeSprite = Make("Free", modePanel, false);

		GameObject levelPanel = Make("LevelSelection", menus, false);
		LevelSelectionMenuManager levels = levelPanel.AddComponent<LevelSelectionMenuManager>();
		levels.coinsLabel = Label("Coins", levelPanel);
		levels.unlockAllBtn = Make("UnlockAllBtn", levelPanel);
		levels.panels = new GameObject[4];
		for (int p = 0; p < 4; p++)
		{
			levels.panels[p] = Make("Panel" + (p + 1), levelPanel);
			// Panel p holds levels p * 6 + 1 to p * 6 + 6, so panel p = 2 holds 13 to 18. That
			// makes 24 buttons in all, as many as UserPrefs.levelsPerEpisode, each named by its
			// number and tagged btnLevel.
			for (int level = p * 6 + 1; level <= p * 6 + 6; level++)
			{
				GameObject button = Make(level.ToString(), levels.panels[p]);
				button.tag = "btnLevel";
				LevelSelectionMenuListnerNew listener = button.AddComponent<LevelSelectionMenuListnerNew>();
				listener.lockedSprite = Make("Lock", button);
				listener.SelectedSprite = Make("Selected", button);
				listener.Stars = new[] { Make("Star1", button), Make("Star2", button), Make("Star3", button) };
			}
		}
		// The two arrays are parallel: ShowMenu(i) activates menus[i] and enters menuStates[i], so
		// both must keep the same length and order.
		menuManager.menus = new[] { mainPanel, modePanel, levelPanel };
		menuManager.menuStates = new[] { GameManager.GameState.MAINMENU, GameManager.GameState.MODESELECTIONMENU, GameManager.GameState.LEVELSELECTIONMENU };

		GameObject carousel = Make("Carousel");
		carousel.tag = "CarouselMenu";
		// Four overlays in episode order. updateOverlay reads UserPrefs.unlockLevelsArrays at each
		// overlay's index, so there must be no more overlays than UserPrefs.episodes.
		carousel.AddComponent<CarouselEventListenerNew>().episodeLocks = new[] { Make("Episode1Lock", carousel), Make("Episode2Lock", carousel), Make("Episode3Lock", carousel), Make("Episode4Lock", carousel) };
		Make("CarStand").AddComponent<RotateCarStand>();
		GameObject banner = Make("AdBanner");
		banner.AddComponent<RemoveBanner>().addMessage = Label("AdMessage", banner, "Advertisement").gameObject;
	}

	/// <summary>
	/// Builds one level: the player's car, a second car, the vehicle manager, the gameplay object
	/// with its camera, and the HUD.
	/// </summary>
	static void BuildLevelScene()
	{
		GameObject car = Make("Player");
		// SoundManager.DisableEddyAudio finds the car by this tag and disables the VehicleAudio
		// added below.
		car.tag = "Player";
		VehicleController vehicle = car.AddComponent<VehicleController>();
		car.AddComponent<VehicleAudio>();
		car.AddComponent<WheelControllerGenericNew>();
		GameObject otherCar = Make("Car2");
		VehicleController otherVehicle = otherCar.AddComponent<VehicleController>();
		// The second car is listed after the player's in VehicleManager but its controller starts
		// disabled.
		otherVehicle.enabled = false;
		otherCar.AddComponent<VehicleAudio>();
		VehicleManager vehicles = Make("VehicleManager").AddComponent<VehicleManager>();
		vehicles.vehicles = new[] { vehicle, otherVehicle };
		GamePlayScript gamePlay = Make("GamePlay").AddComponent<GamePlayScript>();
		gamePlay.vcc = Make("Camera").AddComponent<VehicleCameraController>();

		GameObject hudObject = Make("Hud");
		hudObject.tag = "Hud";
		// The UIPanel sits on the HUD root, where SubMenusManager sets its alpha to hide or show
		// the HUD.
		hudObject.AddComponent<UIPanel>();
		HUDMenuEventListner hud = hudObject.AddComponent<HUDMenuEventListner>();
		gamePlay.HUDScript = hud;
		hud.GPS = gamePlay;
		hud.target = vehicle;
		hud.vm = vehicles;
		hud.steeringWheel = Make("SteeringWheel", hudObject).AddComponent<SteeringWheel>();
		hud.rpmSprite = Make("Rpm", hudObject).AddComponent<UISprite>();
		hud.timerLabel = Label("Timer", hudObject);
		hud.speedLabel = Label("Speed", hudObject);
		hud.gearLabel = Label("Gear", hudObject);
		hud.rpmLabel = Label("RpmLabel", hudObject);
		hud.TotalDriftScore = Label("TotalDrift", hudObject);
		hud.CurrentDriftScore = Label("CurrentDrift", hudObject);
		hud.TargetScoreLabel = Label("TargetScore", hudObject);
		hud.slashLabel = Label("Slash", hudObject, "/");
		hud.tutText = Label("TutText", hudObject);
		hud.targetScoreSprite = Make("TargetScoreSprite", hudObject, false);
		hud.tutSprite = Make("TutSprite", hudObject, false);
		hud.leftSteerBtn = Make("LeftSteerBtn", hudObject);
		hud.rightSteerBtn = Make("RightSteerBtn", hudObject);
		hud.btnleftIndiOn = Make("LeftIndiOn", hudObject);
		// The off states of the indicators, seat belt and engine get a TweenScale through Tweened;
		// their on states are plain objects.
		hud.btnleftIndiOff = Tweened("LeftIndiOff", hudObject);
		hud.btnrightIndiOn = Make("RightIndiOn", hudObject);
		hud.btnrightIndiOff = Tweened("RightIndiOff", hudObject);
		hud.btnseatBeltOn = Make("SeatBeltOn", hudObject);
		hud.btnseatBeltOff = Tweened("SeatBeltOff", hudObject);
		hud.sportsModeOnBtn = Make("SportsModeOn", hudObject);
		hud.sportsModeOffBtn = Make("SportsModeOff", hudObject);
		hud.btnengineOn = Make("EngineOn", hudObject);
		hud.btnengineOff = Tweened("EngineOff", hudObject);
		hud.horn = Make("Horn", hudObject);
		hud.lights = new[] { Make("LightsOff", hudObject), Make("LightsLow", hudObject), Make("LightsHigh", hudObject) };
		hud.btnwiperOn = Make("WiperOn", hudObject);
		hud.btnwiperOff = Make("WiperOff", hudObject);
		// The hazard and belt pairs start with the off object shown and the on object hidden.
		hud.btnhazardOn = Make("HazardOn", hudObject, false);
		hud.btnhazardOff = Make("HazardOff", hudObject);
		hud.speedometer = Make("Speedometer", hudObject);
		hud.beltOn = Make("BeltOn", hudObject, false);
		hud.beltOff = Make("BeltOff", hudObject);
		hud.Star1Filled = Make("Star1", hudObject);
		hud.Star2Filled = Make("Star2", hudObject);
		hud.Star3Filled = Make("Star3", hudObject);
		hud.guides = Make("Guides", hudObject);
		// The tutorial starts hidden, with step one active and steps two and three switched off;
		// Next starts active and Close starts hidden.
		GameObject tutorial = Make("Tutorial", hudObject, false);
		hud.TutorialContainer = tutorial.AddComponent<UIWidget>();
		hud.TutorialLabels = new GameObject[3];
		for (int i = 0; i < 3; i++)
			hud.TutorialLabels[i] = Label("TutorialStep" + (i + 1), tutorial, "Tutorial step " + (i + 1)).gameObject;
		hud.TutorialLabels[1].SetActive(false);
		hud.TutorialLabels[2].SetActive(false);
		hud.ShowTutorialButtons = Make("TutorialNext", tutorial);
		hud.CloseTutorialButton = Make("TutorialClose", tutorial, false);
		hud.TutorialContainer2 = Make("Tutorial2", hudObject, false).AddComponent<UIWidget>();
	}

	/// <summary>
	/// The registered factory makes a new root object named without the path prefix each time it
	/// runs, then lets fill add its parts.
	/// </summary>
	static void Prefab(string name, Action<GameObject> fill)
	{
		Engine.AddPrefab(SubMenus + name, () =>
		{
			GameObject go = Make(name);
			fill(go);
			return go;
		});
	}

	/// <summary>
	/// The parent is set before SetActive, and objects made with active false stay hidden until a
	/// script shows them.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>A button whose picture is a sprite on a child, as the scripts look it up.</summary>
	static GameObject Sprite(string name, GameObject parent, string spriteName = "")
	{
		GameObject button = Make(name, parent);
		Make("Sprite", button).AddComponent<UISprite>().spriteName = spriteName;
		return button;
	}

	static GameObject Tweened(string name, GameObject parent)
	{
		GameObject button = Make(name, parent);
		button.AddComponent<TweenScale>();
		return button;
	}

	/// <summary>
	/// A bare AudioClip holding only its name; no sound data is loaded.
	/// </summary>
	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}
}
