// The host's part: the scene that Unity would load, built in code, with the inspector's fields set
// before the first frame. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FlailRider;
using UI = FlailRider.UI;

/// <summary>
/// Builds the scene in code and keeps the objects the host drives: buttons, vehicle, flail, trigger
/// zones, language toggles and the game's managers.
/// </summary>
public class Scene
{
	public static readonly string[] Languages = { "en", "de", "ja" };
	public static readonly string[] BuildingTags = {
		Tags.building_signSmall, Tags.building_sign, Tags.building_medium, Tags.building_large,
		Tags.building_huge, Tags.building_factory, Tags.building_factoryContainer, Tags.building_factoryPipe,
		Tags.building_parkBench, Tags.building_streetlamp, Tags.building_tree, Tags.building_waterpost };

	public GameManager game;
	public UI ui;
	public Button play, pause, resume, playAgain;
	/// <summary>
	/// Keyed by language code and filled by BuildCanvas, with one toggle for each entry of
	/// Languages.
	/// </summary>
	public Dictionary<string, Toggle> languageToggles = new Dictionary<string, Toggle>();
	public GameObject vehicle, warp, ice;
	public Flail flail;
	public FlailRiderIAP iap;
	public FlashButton flashButton;

	/// <summary>
	/// The position is set after parenting, so it is relative to the parent, or to the world when
	/// parent is null.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform);
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static Material Mat(string name)
	{
		return new Material { name = name };
	}

	/// <summary>
	/// Reads Materials.Instance.normal, so Build creates and fills the Materials object before any
	/// building or vehicle mesh is made.
	/// </summary>
	static MeshRenderer Mesh(GameObject go)
	{
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = Materials.Instance.normal;
		return r;
	}

	/// <summary>
	/// Gives the object a RectTransform before adding the Text, which starts with the given text.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "")
	{
		GameObject go = Make(name, parent);
		go.AddComponent<RectTransform>();
		Text t = go.AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// onClick carries the game's handler, so a click sent by Program.Press reaches GameManager or
	/// UI directly.
	/// </summary>
	static Button MakeButton(string name, GameObject parent, UnityEngine.Events.UnityAction onClick)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<RectTransform>();
		Image image = go.AddComponent<Image>();
		image.sprite = new Sprite();
		Button b = go.AddComponent<Button>();
		b.targetGraphic = image;
		b.spriteState = new SpriteState { pressedSprite = new Sprite() };
		b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>
	/// Japanese gets its own size and line spacing, while English and German share theirs.
	/// </summary>
	static Translatable Translate(Text text, string key)
	{
		Translatable t = text.gameObject.AddComponent<Translatable>();
		t.translationKey = key;
		t.english = t.german = 32;
		t.japanese = 28;
		t.englishLineSpacing = t.germanLineSpacing = 1f;
		t.japaneseLineSpacing = 1.2f;
		t.germanX = 12f;
		return t;
	}

	public static Scene Build()
	{
		Scene s = new Scene();
		// The product ids match the two locked vehicles' ids, 48 and 49, so "price 48" finds a
		// product and "price 0" reports none.
		SIS.IAPManager.products = new List<SIS.IAPObject> {
			new SIS.IAPObject { id = "48", realPrice = "$0.99" },
			new SIS.IAPObject { id = "49", realPrice = "$2.99" } };

		// Managers come first because Mesh, which the world below uses, needs Materials filled in.
		GameObject managers = Make("Managers", null);
		Materials materials = Add<Materials>("Materials", managers);
		materials.normal = Mat("Normal");
		materials.buildingWhiteflash = Mat("WhiteFlash");
		materials.buildingDestroyed = Mat("Destroyed");
		materials.vehicleSpeedFlash = Mat("SpeedFlash");

		AudioEffects audio = Add<AudioEffects>("AudioEffects", managers);
		audio.coin = Clip("coin");
		audio.clock = Clip("clock");
		audio.powerupSpeedCollected = Clip("speed");
		audio.powerupFreezeCollected = Clip("freeze");
		audio.powerupBigFlailCollected = Clip("bigFlail");
		audio.powerupLaser = Clip("laser");
		audio.explosionSmall = Clip("explosionSmall");
		audio.explosionMedium = Clip("explosionMedium");
		audio.explosionBig = Clip("explosionBig");
		audio.explosionTree = Clip("explosionTree");
		audio.aC_ticktock = Clip("ticktock");
		audio.aC_timeOver = Clip("timeOver");
		audio.aC_click = Clip("click");
		audio.aC_release = Clip("release");
		audio.aC_engineStart = Clip("engineStart");
		audio.audioSource_UI = Add<AudioSource>("UISource", audio.gameObject);
		audio.audioSource_POWERUPS = Add<AudioSource>("PowerupsSource", audio.gameObject);
		audio.audioSource_CASH = Add<AudioSource>("CashSource", audio.gameObject);
		audio.audioSource_ENGINE = Add<AudioSource>("EngineSource", audio.gameObject);

		Music music = Add<Music>("Music", managers);
		music.bgm_normal = music.gameObject.AddComponent<AudioSource>();
		music.bgm_powerup = Add<AudioSource>("Powerup", music.gameObject);
		music.bgmCity = Clip("city");
		music.lowPassFilter = music.gameObject.AddComponent<AudioLowPassFilter>();

		// Three top scores, one for each vehicle class 0 to 2 given in BuildVehicle; Player
		// indexes this array by class.
		Add<FlailRider.Player>("Player", managers).topScores = new int[3];
		Add<FlailRiderAnalytics>("Analytics", managers);
		Add<BackButtonHandler>("BackButtonHandler", managers);
		Translator translator = Add<Translator>("Translator", managers);
		translator.languageFonts = new[] { new LanguageFont { languageCode = "ja", font = new Font { name = "NotoSansJP" } } };
		translator.defaultFont = new Font { name = "Default" };
		s.iap = Add<FlailRiderIAP>("IAP", managers);

		RateFlailRider rate = Add<RateFlailRider>("RateFlailRider", managers);
		rate.prompt = Make("RatePrompt", rate.gameObject);
		rate.prompt.SetActive(false);
		Add<WarpPointer>("WarpPointer", managers);

		GameObject rig = Make("CameraRig", null);
		rig.AddComponent<CameraInGame>().offset = new Vector3(0, 30, -20);
		Add<ScreenShake>("Camera", rig);

		// The world
		GameObject manager = Make("GameManager", null);
		s.game = manager.AddComponent<GameManager>();
		// Two spawn points, the second 60 units along x from the manager.
		s.game.spawn = new[] { Make("Spawn0", manager).transform, Make("Spawn1", manager, 60, 0, 0).transform };
		MeshRenderer ground = Mesh(Make("Ground", manager));
		ground.sharedMaterial = Mat("Ground");
		s.game.groundRenderer = ground;
		// One-pixel textures that Flail swaps onto the ground's material when a freeze starts and
		// ends.
		s.game.groundTexture = new Texture2D(1, 1);
		s.game.groundTextureFreeze = new Texture2D(1, 1);

		// s.game must already be set here, since BuildVehicle writes the ping-pong and the
		// selected vehicle into it.
		BuildTerraformer(s.game);
		BuildItemDrops();
		BuildVehicle(s);

		// Warp and ice are bare trigger objects; the host fires their trigger messages directly
		// with the vehicle's collider.
		s.warp = Make("Warp", null, 30, 0, 30);
		s.warp.AddComponent<BoxCollider>();
		s.warp.AddComponent<Warp>();
		s.ice = Make("Ice", null, -30, 0, 30);
		s.ice.AddComponent<BoxCollider>();
		s.ice.AddComponent<Ice>();

		// The canvas comes last because its buttons bind to methods of s.game and of the new UI.
		BuildCanvas(s);
		return s;
	}

	static void BuildTerraformer(GameManager game)
	{
		Terraformer terraformer = Add<Terraformer>("Terraformer", null);
		game.terraformer = terraformer;
		// Stage i sets its buildings in a row at z = 20 * i, spaced x = 10 * j: stage 0 holds all
		// twelve tags from x 0 to 110, and stage 1's tree stands at (20, 0, 20).
		string[][] stages = { BuildingTags, new[] { Tags.building_medium, Tags.building_sign, Tags.building_tree } };
		for (int i = 0; i < stages.Length; i++)
		{
			Stage stage = Add<Stage>("Stage" + i, terraformer.gameObject);
			stage.destroyedBuildingColor = new Color(0.3f, 0.3f, 0.3f, 1f);
			for (int j = 0; j < stages[i].Length; j++)
			{
				BuildBuilding(stage.gameObject, stages[i][j], 10 * j, 20 * i);
			}
		}
	}

	/// <summary>
	/// Each building sits under its own root, which Program.Intact reads through transform.parent;
	/// trees get a tree mesh and a hidden trunk sprite, other kinds a mesh on the building and a
	/// chunks mesh under a Frame.
	/// </summary>
	static void BuildBuilding(GameObject stage, string tag, float x, float z)
	{
		GameObject root = Make(tag + "Root", stage, x, 0, z);
		GameObject go = Make(tag, root);
		go.tag = tag;
		Building b = go.AddComponent<Building>();
		b.boxColl = go.AddComponent<BoxCollider>();
		GameObject explosion = Make("Explosion", go);
		explosion.tag = Tags.particlesExplosion;
		b.explosion = explosion.AddComponent<ParticleSystem>();
		if (tag == Tags.building_tree)
		{
			b.treeMesh = Mesh(Make("TreeMesh", root));
			b.treetrunkSprite = Make("Trunk", root).AddComponent<SpriteRenderer>();
			b.treetrunkSprite.enabled = false;
		}
		else
		{
			Mesh(go);
			Mesh(Make("Chunks", Make("Frame", root)));
		}
		Make("shadow", root).AddComponent<SpriteRenderer>();
	}

	/// <summary>
	/// One factory per item type, adding the matching Collectable subclass to a pickup object.
	/// </summary>
	static readonly Dictionary<ItemTypes, Func<GameObject, Collectable>> pickups = new Dictionary<ItemTypes, Func<GameObject, Collectable>> {
		{ ItemTypes.Cash, go => go.AddComponent<CollectableCash>() },
		{ ItemTypes.BigCash, go => go.AddComponent<CollectableBigCash>() },
		{ ItemTypes.Clock, go => go.AddComponent<CollectableClock>() },
		{ ItemTypes.Speed, go => go.AddComponent<CollectableSpeed>() },
		{ ItemTypes.Freeze, go => go.AddComponent<CollectableFreeze>() },
		{ ItemTypes.BigFlail, go => go.AddComponent<CollectableBigFlail>() },
		{ ItemTypes.Laser, go => go.AddComponent<CollectableLaser>() } };

	// Drop chances in percent, in the order the items are tried.
	static readonly Dictionary<ItemTypes, float> chances = new Dictionary<ItemTypes, float> {
		{ ItemTypes.Speed, 20 }, { ItemTypes.Clock, 25 }, { ItemTypes.Freeze, 15 }, { ItemTypes.BigFlail, 15 },
		{ ItemTypes.Laser, 15 }, { ItemTypes.BigCash, 10 }, { ItemTypes.Cash, 60 } };

	/// <summary>
	/// For each entry of chances, adds one drop Item and one pool of three pickups; the items array
	/// keeps the dictionary's enumeration order.
	/// </summary>
	static void BuildItemDrops()
	{
		ItemDropManager drops = Add<ItemDropManager>("ItemDropManager", null);
		List<Item> items = new List<Item>();
		foreach (KeyValuePair<ItemTypes, float> chance in chances)
		{
			items.Add(new Item(chance.Key, chance.Value));
			ObjectPool pool = Add<ObjectPool>(chance.Key + "Pool", drops.gameObject);
			pool.type = chance.Key;
			for (int i = 0; i < 3; i++)
			{
				// Each pickup sits under a holder named after its type and index, such as
				// "Speed0", so the pool is its grandparent.
				GameObject pickup = Make("Pickup", Make(chance.Key + "" + i, pool.gameObject));
				Collectable c = pickups[chance.Key](pickup);
				c.boxColl = pickup.AddComponent<BoxCollider>();
				c.particleSystem = pickup.AddComponent<ParticleSystem>();
				c.model = Make("Model", pickup);
			}
		}
		drops.items = items.ToArray();
	}

	static void BuildVehicle(Scene s)
	{
		GameObject go = Make("Vehicle", null);
		// The vehicle carries the "Player" tag and its own collider, which the host sends into the
		// ice and warp triggers.
		go.tag = "Player";
		s.vehicle = go;
		VehicleMovement movement = go.AddComponent<VehicleMovement>();
		go.AddComponent<VehicleCollisions>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>();
		movement.dustParticles = Add<ParticleSystem>("Dust", go);
		movement.speedModeParticles = Add<ParticleSystem>("SpeedModeParticles", go);
		movement.wreckParticles = Add<ParticleSystem>("WreckParticles", go);
		movement.borderFlash = Make("BorderFlash", go);

		GameObject chain = Make("FlailChain", go);
		movement.flailChain = chain.transform;
		// Three rigidbody links, Link0 to Link2, hang under the chain.
		for (int i = 0; i < 3; i++)
		{
			Add<Rigidbody>("Link" + i, chain);
		}
		// The ball sits 6 units behind the vehicle.
		GameObject ball = Make("Ball", go, 0, 0, -6);
		s.flail = ball.AddComponent<Flail>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<BoxCollider>();
		// The laser beam is a child of the ball, so Program finds it with GetComponentInChildren
		// on the flail.
		LaserBeam laser = Add<LaserBeam>("LaserBeam", ball);
		laser.gameObject.AddComponent<BoxCollider>();
		laser.startPoint = ball.transform;

		GameObject models = Make("VehicleModel", go);
		PingPongTransform pingPong = models.AddComponent<PingPongTransform>();
		pingPong.minScale = new Vector3(0.9f, 0.9f, 0.9f);
		pingPong.maxScale = new Vector3(1.1f, 1.1f, 1.1f);
		pingPong.enabled = false;
		s.game.vehicleModelPingPong = pingPong;
		models.AddComponent<VehicleSelection>();
		// Ids 0, 48 and 49 get vehicle classes 0, 1 and 2; only the first is unlocked and has its
		// body mesh shown, and the third is named GoldenCar.
		int[] ids = { 0, 48, 49 };
		for (int i = 0; i < ids.Length; i++)
		{
			VehicleID v = Add<VehicleID>(i == 2 ? "GoldenCar" : "Car" + ids[i], models);
			v.id = ids[i];
			v.vehicleClass = i;
			v.unlocked = i == 0;
			v.specialFX = new[] { Add<ParticleSystem>("SpecialFX", v.gameObject) };
			Mesh(Make("Body", v.gameObject)).enabled = i == 0;
		}
		// GetComponentInChildren returns Car0 here, the first vehicle added.
		s.game.selectedVehicle = models.transform.GetComponentInChildren<VehicleID>();
	}

	/// <summary>
	/// Every panel starts inactive; the menu appears only when UI's transition coroutine finishes.
	/// </summary>
	static void BuildCanvas(Scene s)
	{
		GameObject canvas = Make("Canvas", null);
		UI ui = canvas.AddComponent<UI>();
		s.ui = ui;
		GameManager game = s.game;

		ui.menuPanel = Make("Menu", canvas);
		ui.menuPanel.SetActive(false);
		s.play = MakeButton("PlayButton", ui.menuPanel, game.StartGame);
		Text playLabel = Label("PlayLabel", s.play.gameObject);
		ButtonTextAnimator animator = playLabel.gameObject.AddComponent<ButtonTextAnimator>();
		animator.buttonUpYPos = 8f;
		animator.buttonDownYPos = 2f;
		Translate(playLabel, "Play");
		ui.frLogoFlail = Make("LogoFlail", ui.menuPanel).transform;
		GameObject gift = Make("GiftButton", ui.menuPanel);
		gift.AddComponent<Image>();
		s.flashButton = gift.AddComponent<FlashButton>();
		s.flashButton.sprite1 = new Sprite();
		s.flashButton.sprite2 = new Sprite();
		GameObject steering = Make("SteeringInfo", ui.menuPanel);
		steering.AddComponent<RectTransform>();
		LocalizedSteeringInfo steeringInfo = steering.AddComponent<LocalizedSteeringInfo>();
		steeringInfo.englishY = -200f;
		steeringInfo.germanY = -220f;
		steeringInfo.japaneseY = -210f;
		GameObject shop = Make("ShopButton", ui.menuPanel, 100, 0, 0);
		shop.AddComponent<RectTransform>();
		TranslatableButton shopX = shop.AddComponent<TranslatableButton>();
		shopX.englishX = 100f;
		shopX.germanX = 120f;
		shopX.japaneseX = 110f;
		// Each toggle's value changes go to its LanguageToggle, and Program switches languages by
		// setting isOn.
		foreach (string code in Languages)
		{
			GameObject go = Make("Toggle_" + code, ui.menuPanel);
			Toggle toggle = go.AddComponent<Toggle>();
			LanguageToggle languageToggle = go.AddComponent<LanguageToggle>();
			languageToggle.languageCode = code;
			toggle.onValueChanged.AddListener(languageToggle.OnValueChanged);
			s.languageToggles[code] = toggle;
		}

		ui.inGamePanel = Make("InGame", canvas);
		ui.inGamePanel.SetActive(false);
		ui.textScore = Label("Score", ui.inGamePanel);
		ui.textTime = Label("Time", ui.inGamePanel);
		ui.textTimeRect = ui.textTime.GetComponent<RectTransform>();
		// The time text's ping-pong stays disabled until UI.AnimateTimeText turns it on.
		ui.textTime.gameObject.AddComponent<PingPongTransform>().enabled = false;
		ui.textCoins = Label("Coins", ui.inGamePanel, "0");
		ui.coinIcon = Make("CoinIcon", ui.inGamePanel).transform;
		ui.textPercentDestroyed = Label("PercentDestroyed", ui.inGamePanel);
		s.pause = MakeButton("PauseButton", ui.inGamePanel, game.PauseGame);
		ui.pauseBtnImage = s.pause.GetComponent<Image>();
		ui.speedBar = Make("SpeedBar", ui.inGamePanel);
		ui.speedBar.SetActive(false);
		ui.imgSpeedBar = Add<Image>("SpeedBarFill", ui.speedBar);
		ui.textFeedback = Label("Feedback", ui.inGamePanel);
		// Feedback stays hidden until UI.TimeFeedback shows it.
		ui.textFeedback.enabled = false;

		ui.pauseMenu = Make("PauseMenu", canvas);
		ui.pauseMenu.SetActive(false);
		Translate(Label("PausedTitle", ui.pauseMenu), "Paused");
		// Resume calls UI.ResumeGameFromPauseMenu, which calls the same GameManager method as the
		// pause button.
		s.resume = MakeButton("ResumeButton", ui.pauseMenu, ui.ResumeGameFromPauseMenu);
		Translate(Label("ResumeLabel", s.resume.gameObject), "Resume");

		Text endReason = Label("EndReason", canvas);
		endReason.enabled = false;
		// EndReasonText shares the Text's object, so UI.DisableUIDuringReset can reach the Text
		// through it.
		ui.endReasonText = endReason.gameObject.AddComponent<EndReasonText>();
		ui.endReasonText.english = ui.endReasonText.german = 48;
		ui.endReasonText.japanese = 40;
		ui.endReasonText.englishLineSpacing = ui.endReasonText.germanLineSpacing = ui.endReasonText.japaneseLineSpacing = 1f;
		ui.roundEndPanel = Make("RoundEndPanel", canvas);
		ui.roundEndPanel.SetActive(false);
		s.playAgain = MakeButton("PlayAgainButton", ui.roundEndPanel, game.Reset);
		Translate(Label("PlayAgainLabel", s.playAgain.gameObject), "PlayAgain");

		// The round-end texts live on their own inactive root canvas, which the Screenshotter
		// holds.
		GameObject roundEndCanvas = Make("RoundEndCanvas", null);
		roundEndCanvas.SetActive(false);
		Screenshotter screenshotter = Add<Screenshotter>("Screenshotter", null);
		screenshotter.roundEndCanvas = roundEndCanvas;
		ui.textRoundEndScore = Label("RoundEndScore", roundEndCanvas);
		ui.textRoundEndTopScore = Label("RoundEndTopScore", roundEndCanvas);
		ui.textRoundEndVehicleClass = Label("RoundEndVehicleClass", roundEndCanvas);

		ui.imgFlash = Add<Image>("Flash", canvas);
		ui.imgFlash.enabled = false;
		ui.imgFlailTiledBG = Add<Image>("FlailTiledBG", canvas);
		ui.imgFlailTiledBG.enabled = false;
		// The transition image starts enabled; UI shrinks it to nothing and then disables it.
		ui.imgTransition = Add<Image>("Transition", canvas);
	}
}
