/*
 * Puts together each scene in code when the engine loads it, attaching the game's scripts, filling
 * their public fields with the objects they use and wiring buttons through Host. Register fixes
 * the build indices by its order: MainMenu 0, Garage 1, GameMode 2, Level1 3, and Engine.Start
 * loads index 0. Each build runs while the engine holds back Awake and OnEnable, and afterwards
 * the engine wakes the active objects it made. Panels start inactive and buttons active, so a
 * panel's buttons can be clicked only once something shows the panel.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The four scenes of the build list, built in code: just the objects the scripts look up or are
/// wired to, named as their GameObject.Find calls need, with blank placeholder art.
/// </summary>
static class Scenes
{
	public static void Register()
	{
		// Order matters: loads by index, such as RequestLoadAsync(level), take the position given
		// here.
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Garage", Garage);
		Engine.AddScene("GameMode", GameMode);
		Engine.AddScene("Level1", Level1);
	}

	static void MainMenu()
	{
		GameObject music = Obj("Music");
		music.AddComponent<AudioSource>();
		MusicSingleton singleton = music.AddComponent<MusicSingleton>();
		singleton.musicMainMenu = new AudioClip("menu_music");
		singleton.musicLevel1 = new AudioClip("race_music");

		GameObject scripts = Obj("MenuScripts");
		scripts.AddComponent<CashScript>();
		OptionsScript options = scripts.AddComponent<OptionsScript>();
		SBHScript sbh = scripts.AddComponent<SBHScript>();
		PlayUnityAdsScript ads = scripts.AddComponent<PlayUnityAdsScript>();
		QuitAppScript quit = scripts.AddComponent<QuitAppScript>();
		QuitAppMainMenuScript menu = scripts.AddComponent<QuitAppMainMenuScript>();

		GameObject canvas = Obj("Canvas");
		Label("CashCountText", canvas);
		Button("PlayButton", canvas, menu, "OnPlayClick");
		Button("FreeCashButton", canvas, ads, "FreeCashPressed");
		// InfoButton and OptionsButton have no method; their only wire opens the panel, for the
		// host's open command.
		quit.infoPanel = Panel("InfoPanel", canvas);
		Host.Opens(Button("InfoButton", canvas), quit.infoPanel);
		quit.optionsPanel = Panel("OptionsPanel", canvas);
		Host.Opens(Button("OptionsButton", canvas), quit.optionsPanel);
		Toggles(quit.optionsPanel, sbh, options);
		AdPanels(canvas, ads);
		quit.quitPanel = QuitPanel(canvas, quit);
	}

	static void Garage()
	{
		GameObject scripts = Obj("GarageScripts");
		GarageScript garage = scripts.AddComponent<GarageScript>();
		scripts.AddComponent<GarageTextScript>();
		scripts.AddComponent<CashScript>();
		// Filled by reflection, so texture fields need no line each; see Textures.
		Textures(garage);

		garage.platformCylinder = Obj("Platform");
		// The cars are children of the platform; only Car1 starts active.
		GameObject[] cars = Cars(garage.platformCylinder);
		garage.car1 = cars[0]; garage.car2 = cars[1]; garage.car3 = cars[2]; garage.car4 = cars[3]; garage.car5 = cars[4];

		GameObject canvas = Obj("Canvas");
		Label("CashCountText", canvas);
		Label("Speed", canvas);
		Label("Handeling", canvas);
		Label("Breaking", canvas);
		garage.nextButton = Button("NextButton", canvas, garage, "OnNextClick").GetComponent<Button>();
		garage.previousButton = Button("PreviousButton", canvas, garage, "OnPreviousClick").GetComponent<Button>();
		garage.colorPanel = Obj("ColorPanel", canvas);
		Button("RedButton", garage.colorPanel, garage, "OnRColorClick");
		Button("YellowButton", garage.colorPanel, garage, "OnYColorClick");
		Button("GreenButton", garage.colorPanel, garage, "OnGColorClick");
		// Lock puts a padlock image under the colour button and hands it back, so the script can
		// show or hide it; the button's own click wire is there either way.
		garage.blueLockButton = Lock("BlueLock", Button("BlueButton", garage.colorPanel, garage, "OnBColorClick"));
		garage.blackLockButton = Lock("BlackLock", Button("BlackButton", garage.colorPanel, garage, "OnBlackColorClick"));
		garage.purpleLockButton = Lock("PurpleLock", Button("PurpleButton", garage.colorPanel, garage, "OnPurpleColorClick"));
		// Garage's buy button calls OnBuyNowClick and its shortfall button OnBuyNow2Click;
		// GameMode passes OnPurchaseClick and OnBuyNowClick for the same two slots.
		GameObject[] panels = PurchasePanels(canvas, garage, "OnBuyNowClick", "OnBuyNow2Click");
		garage.purchasePanel = panels[0]; garage.purchasePanel2 = panels[1]; garage.buyCashPanel = panels[2];
		Button("BuyCashButton", canvas, garage, "OnBuyCashClick");
		Button("BackButton", canvas, garage, "OnBackClick");
		Button("PlayButton", canvas, garage, "OnPlayClick");
	}

	static void GameMode()
	{
		GameObject scripts = Obj("GameModeScripts");
		GameModeScript mode = scripts.AddComponent<GameModeScript>();
		scripts.AddComponent<CashScript>();

		GameObject canvas = Obj("Canvas");
		Label("CashCountText", canvas);
		Button("SuburbButton", canvas, mode, "OnSuburbClick");
		Button("DesertButton", canvas, mode, "OnDesertClick");
		mode.snowLockButton = Lock("SnowLock", Button("SnowyButton", canvas, mode, "OnSnowyClick"));
		mode.nightLockButton = Lock("NightLock", Button("NightButton", canvas, mode, "OnNightClick"));
		GameObject[] panels = PurchasePanels(canvas, mode, "OnPurchaseClick", "OnBuyNowClick");
		mode.purchasePanel = panels[0]; mode.purchasePanel2 = panels[1]; mode.buyCashPanel = panels[2];
		// The bar is a child of the inactive loading panel, so it shows only with it.
		mode.loadingImage = Panel("LoadingImage", canvas);
		mode.loadingBar = Obj("LoadingBar", mode.loadingImage).AddComponent<Slider>();
	}

	static void Level1()
	{
		// Made first, so that its Start holds back the player car's scripts, as in the game.
		CountDownScript countDown = Obj("StartCountDown").AddComponent<CountDownScript>();

		// The player car has a Rigidbody, so the engine's contact test checks it against any other
		// active body.
		GameObject player = Obj("PlayerCar");
		player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		CarAccelScript car = player.AddComponent<CarAccelScript>();
		ObstaclePoolingScript pool = player.AddComponent<ObstaclePoolingScript>();
		// The five car bodies are children of the player, with only Car1 active, as in the garage.
		GameObject[] cars = Cars(player);
		car.car1 = cars[0]; car.car2 = cars[1]; car.car3 = cars[2]; car.car4 = cars[3]; car.car5 = cars[4];
		Textures(car);
		car.skiddingClip = new AudioClip("skid");
		car.obstCollisionClip = new AudioClip("crash");
		car.wallCollisionClip = new AudioClip("wall");
		// This single BrakeLights object under the player is shared by the four environments'
		// GameControl scripts, set in Environment.
		GameObject brakeLights = Obj("BrakeLights", player);
		// The explosion sprite is a root object, not under the player; GameOverScript gets the
		// same one below.
		car.explosionSpriteGO = Obj("ExplosionSprite");

		GameObject scripts = Obj("LevelScripts");
		EnvironmentControlScript environment = scripts.AddComponent<EnvironmentControlScript>();
		PauseCountDownScript pauseCountDown = scripts.AddComponent<PauseCountDownScript>();
		SBHScript sbh = scripts.AddComponent<SBHScript>();
		OptionsScript options = scripts.AddComponent<OptionsScript>();
		PlayUnityAdsScript ads = scripts.AddComponent<PlayUnityAdsScript>();
		QuitAppScript quit = scripts.AddComponent<QuitAppScript>();
		HomePressScript home = scripts.AddComponent<HomePressScript>();
		GameOverScript gameOver = scripts.AddComponent<GameOverScript>();
		scripts.AddComponent<LevelTextScript>();

		// Each environment is an inactive root holding its surface, so all four start hidden.
		environment.suburbEnvironment = Environment("SuburbEnvironment", "SuburbSurface", brakeLights);
		environment.desertEnvironment = Environment("DesertEnvironment", "DesertSurface", brakeLights);
		environment.snowyEnvironment = Environment("SnowyEnvironment", "SnowSurface", brakeLights);
		environment.nightEnvironment = Environment("NightEnvironment", "NightSurface", brakeLights);
		environment.hlRight = Headlight("HeadlightRight", player);
		environment.hlLeft = Headlight("HeadlightLeft", player);
		environment.bgSource = Obj("RaceMusic").AddComponent<AudioSource>();
		environment.bgSource.clip = new AudioClip("race_music");

		// The road pieces and streetlights are turned to face the camera, so they move toward -z.
		Pair("Road1", "Road2", 0, 0, 75.25f);
		// The two streetlight pairs sit at x -6 and x 6, each with pieces at z 25 and 50; the road
		// pair's pieces are 75.25 apart on z.
		Pair("streetlight1", "streetlight2", -6, 25, 50);
		Pair("streetlight3", "streetlight4", 6, 25, 50);

		// Traffic prefabs: kept inactive, only their pooled copies drive.
		for (int i = 1; i <= 9; i++)
		{
			// Prefabs are inactive roots, so neither the contact test nor Update reaches them.
			GameObject obstacle = Obj("Obstacle" + i, null, false);
			obstacle.AddComponent<Rigidbody>();
			obstacle.AddComponent<Renderer>().material.mainTexture = new Texture("traffic" + i);
			obstacle.AddComponent<Obstacle_Control>();
			// The pool's fields are found by name, obstacle1 to obstacle9; a missing one makes
			// GetField return null and SetValue then throws.
			typeof(ObstaclePoolingScript).GetField("obstacle" + i).SetValue(pool, obstacle);
		}

		GameObject canvas = Obj("Canvas");
		Label("SpeedText", canvas);
		Label("ScoreText", canvas);
		Label("DistanceText", canvas);
		Label("CashText2", canvas);
		// Speed, brake and horn each take a press and a release method, one wire each, so the host
		// clicks them one at a time, down then up.
		GameObject speedButton = Button("SpeedButton", canvas, sbh, "OnSpeedDown", "OnSpeedUp");
		GameObject brakeButton = Button("BrakeButton", canvas, sbh, "OnBreakDown", "OnBreakUp");
		Button("HornButton", canvas, sbh, "OnHornDown", "OnHornUp");

		GameObject startPanel = Obj("CountDownOnStart", canvas);
		// CountDownScript and CarAccelScript hold the same start panel.
		countDown.countDownPanel = car.countDownOnStart = startPanel;
		countDown.countDownText = Label("StartCountDownText", startPanel).gameObject;
		countDown.playerCar = player;
		// Chained assignments hand the same speed and brake buttons to three scripts; changing the
		// button made here changes it for all of them.
		countDown.speedButton = quit.speedButton = pauseCountDown.speedButton = speedButton;
		countDown.breakButton = quit.breakButton = pauseCountDown.breakButton = brakeButton;
		GameObject countDownPanel = Obj("CountDownPanel", canvas);
		// This pause countdown panel is a separate object from the start countdown panel, and
		// three scripts share it.
		pauseCountDown.countDownPanel = car.countDownPanel = sbh.countDownPanel = countDownPanel;
		pauseCountDown.countDownText = Label("CountDownText", countDownPanel).gameObject;

		GameObject pausePanel = Panel("PausePanel", canvas);
		Button("ContinueButton", pausePanel, sbh, "OnContinueClicked");
		Button("OptionsButton", pausePanel, sbh, "OnOptionsClicked");
		Button("PlayAgainButton", pausePanel, sbh, "OnPlayAgainClicked");
		Button("MainMenuButton", pausePanel, sbh, "OnMainMenuClicked");
		// Six scripts share this one pause panel, so showing or hiding it from any of them affects
		// all.
		car.pausePanel = sbh.pausePanel = ads.pausePanel = quit.panel3 = home.pausePanel = gameOver.pausePanel = pausePanel;
		// Unlike the menu's, this options panel has no Opens wire, so the host's open command
		// cannot show it.
		sbh.optionsPanel = quit.optionsPanel = Panel("OptionsPanel", canvas);
		Toggles(sbh.optionsPanel, sbh, options);
		Button("OKButton", sbh.optionsPanel, sbh, "OnOptionsOKClicked");
		// The quit confirmation panel goes to EnvironmentControlScript and HomePressScript as well
		// as QuitAppScript.
		environment.quitPanel = home.confirmQuitPanel = QuitPanel(canvas, quit);
		AdPanels(canvas, ads);
		// Must follow AdPanels, which creates the offer and not-ready panels that these lines
		// copy.
		car.Offerv4vcPanel = sbh.offerV4VCPanel = home.offerV4VCPanel = gameOver.Offerv4vcPanel = ads.OfferV4VCPanel;
		sbh.v4VCNotReadyPanel = ads.V4VCNotReadyPanel;
		// The offer countdown text lives inside the offer panel, and the car and game-over scripts
		// share it.
		car.countDownText = gameOver.countDownText = Label("OfferCountDownText", ads.OfferV4VCPanel).gameObject;

		GameObject goPanel = Panel("GameOverPanel", canvas);
		foreach (string text in new[] { "TotalScoreText", "TotalDistanceText", "TotalOTText", "HighSpeedOTText", "CashText", "TotalCashText",
			"TotalDistanceTextC", "TotalOTTextC", "HighSpeedOTTextC", "CashTextC", "TotalCashTextC" })
			Label(text, goPanel);
		// These methods start in lower case, so the command must match, e.g. click
		// GameOverScript.onPlayAgainClicked.
		Button("PlayAgainButton", goPanel, gameOver, "onPlayAgainClicked");
		Button("GarageButton", goPanel, gameOver, "onGarageClicked");
		Button("MainMenuButton", goPanel, gameOver, "onMainMenuClicked");
		car.GOPanel = gameOver.GOPanel = quit.GOPanel = quit.panel7 = home.gameOverPanel = goPanel;
		gameOver.explosionSpriteGO = car.explosionSpriteGO;
		car.speedInfoImage = Panel("SpeedInfoImage", canvas);
		car.breakInfoImage = Panel("BreakInfoImage", canvas);
	}

	/// <summary>
	/// Every scene object comes from here; the parent, when given, is set before SetActive, and
	/// active defaults to true.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<Text>();
	}

	static GameObject Panel(string name, GameObject parent)
	{
		// Panels start inactive with an Image, so they and their children stay hidden until a
		// script shows them.
		GameObject panel = Obj(name, parent, false);
		panel.AddComponent<Image>();
		return panel;
	}

	/// <summary>
	/// Every button gets a sprite named after itself, which look prints; a button given no methods
	/// has no click wire.
	/// </summary>
	static GameObject Button(string name, GameObject parent, MonoBehaviour target = null, params string[] methods)
	{
		GameObject button = Obj(name, parent);
		button.AddComponent<Image>().sprite = new Sprite(name);
		button.AddComponent<Button>();
		foreach (string method in methods) Host.Calls(button, target, method);
		return button;
	}

	static GameObject Lock(string name, GameObject colourButton)
	{
		// The padlock is a child of the colour button, so hiding the button hides it too.
		GameObject padlock = Obj(name, colourButton);
		padlock.AddComponent<Image>().sprite = new Sprite("lock");
		return padlock;
	}

	// Every Texture field of a script gets a blank texture named after it (c1_r_texture: c1_r).
	static void Textures(MonoBehaviour script)
	{
		// GetFields with no flags lists public fields only, so private Texture fields stay unset.
		foreach (FieldInfo field in script.GetType().GetFields())
			if (field.FieldType == typeof(Texture)) field.SetValue(script, new Texture(field.Name.Replace("_texture", "")));
	}

	static GameObject[] Cars(GameObject parent)
	{
		// Index i holds Car(i+1) with texture car(i+1), and only index 0 is active.
		GameObject[] cars = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			cars[i] = Obj("Car" + (i + 1), parent, i == 0);
			cars[i].AddComponent<Renderer>().material.mainTexture = new Texture("car" + (i + 1));
		}
		return cars;
	}

	static void Toggles(GameObject optionsPanel, SBHScript sbh, OptionsScript options)
	{
		sbh.musiconButton = Button("MusicButton", optionsPanel, sbh, "OnMusicOnClick");
		sbh.soundonButton = Button("SoundButton", optionsPanel, sbh, "OnSoundOnClick");
		options.music = sbh.musiconButton.GetComponent<Button>();
		options.sound = sbh.soundonButton.GetComponent<Button>();
		// Both scripts get the same on and off sprites, so the music and sound buttons show one
		// pair.
		options.on = sbh.on = new Sprite("on");
		options.off = sbh.off = new Sprite("off");
	}

	static void AdPanels(GameObject canvas, PlayUnityAdsScript ads)
	{
		// Four panels, all hidden; every No or OK button among them calls NoPressed.
		ads.OfferV4VCPanel = Panel("OfferV4VCPanel", canvas);
		Button("WatchVideoButton", ads.OfferV4VCPanel, ads, "ShowVideoAd");
		Button("NoButton", ads.OfferV4VCPanel, ads, "NoPressed");
		ads.V4VCDonePanel = Panel("V4VCDonePanel", canvas);
		Label("TextThanks", ads.V4VCDonePanel);
		Button("OKButton", ads.V4VCDonePanel, ads, "NoPressed");
		ads.V4VCNotReadyPanel = Panel("V4VcNotReadyPanel", canvas);
		Button("NoButton", ads.V4VCNotReadyPanel, ads, "NoPressed");
		ads.connectionProblemPanel = Panel("ConnectionProblemPanel", canvas);
		Button("NoButton", ads.connectionProblemPanel, ads, "NoPressed");
	}

	static GameObject QuitPanel(GameObject canvas, QuitAppScript quit)
	{
		// Sets quit.quitPanel itself and returns it, so callers can pass the same panel on to
		// other scripts.
		quit.quitPanel = Panel("QuitPanel", canvas);
		Button("YesButton", quit.quitPanel, quit, "OnYesClicked");
		Button("ExitButton", quit.quitPanel, quit, "OnExitClicked");
		return quit.quitPanel;
	}

	// The colour or track purchase panel, the too-little-cash panel and the buy-cash panel.
	static GameObject[] PurchasePanels(GameObject canvas, MonoBehaviour script, string buy, string buyNow)
	{
		GameObject purchase = Panel("PurchasePanel", canvas);
		Label("PurchasePanelText", purchase);
		Button("BuyButton", purchase, script, buy);
		Button("CancelButton", purchase, script, "OnCancelClick");
		GameObject shortfall = Panel("PurchasePanel2", canvas);
		Label("PurchasePanelText2", shortfall);
		Button("BuyNowButton", shortfall, script, buyNow);
		Button("CancelButton", shortfall, script, "OnCancelClick");
		GameObject buyCash = Panel("BuyCashPanel", canvas);
		Button("CancelButton", buyCash, script, "OnCancelClick");
		// Callers index this array as 0 purchase, 1 shortfall, 2 buy cash.
		return new[] { purchase, shortfall, buyCash };
	}

	static GameObject Environment(string name, string surfaceName, GameObject brakeLights)
	{
		// The environment root starts inactive and its surface active, so the surface and its
		// GameControl come alive when the root is shown.
		GameObject environment = Obj(name, null, false);
		GameObject surface = Obj(surfaceName, environment);
		surface.AddComponent<Renderer>().material.mainTexture = new Texture(surfaceName.ToLower());
		surface.AddComponent<AudioSource>();
		GameControl control = surface.AddComponent<GameControl>();
		control.breakClip = new AudioClip("brake");
		control.hornClip = new AudioClip("horn");
		control.style = new GUIStyle();
		control.cube = brakeLights;
		return environment;
	}

	static GameObject Headlight(string name, GameObject player)
	{
		// Created inactive, so FlashLight and its Light are not woken until the headlight is
		// shown.
		GameObject headlight = Obj(name, player, false);
		headlight.AddComponent<Light>();
		headlight.AddComponent<FlashLight>();
		return headlight;
	}

	// Two pieces that RepeatRepositionScript moves down the road and puts back ahead in turn.
	static void Pair(string first, string second, float x, float z1, float z2)
	{
		GameObject a = Obj(first), b = Obj(second);
		a.transform.position = new Vector3(x, 0, z1);
		b.transform.position = new Vector3(x, 0, z2);
		foreach (GameObject piece in new[] { a, b })
		{
			piece.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
			// Each piece gets its own script, and both scripts hold both pieces, a as firstGrill
			// and b as secondgrill.
			RepeatRepositionScript script = piece.AddComponent<RepeatRepositionScript>();
			script.firstGrill = a;
			script.secondgrill = b;
		}
	}
}
