// The Menu and Game scenes, set up as the engine's scene loader would: the game's own classes on
// the objects the scripts look up, fields set, art left as blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	public const int GroundLayer = 8;

	public static void Register() {
		// Host.Load finds scenes by these names. An unregistered name only logs an error and
		// builds nothing, so this must run before the first Load.
		Host.RegisterScene("Menu", Menu);
		Host.RegisterScene("Game", Game);
	}

	/// <summary>
	/// The parent is set first and the local position after it, so x and y are offsets from the
	/// parent. While scales stay 1, GroundCheck at (0, -1) under the player at (-9.05, 2.88) sits
	/// at world (-9.05, 1.88). During a scene build SetActive(true) wakes nothing, because
	/// Host.Wake returns early while loading.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "") {
		Text label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Returns the object rather than the collider, so calls can chain, as Falling, Remover and
	/// Obstacle do below.
	/// </summary>
	static GameObject Box(GameObject go, float width, float height, bool trigger = false) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return go;
	}

	static void Menu() {
		GameObject logoScreen = Obj("LogoScreen");
		Label("Logo", logoScreen, "LOGO");
		GameObject mainScreen = Obj("MainScreen");
		Label("Title", mainScreen, "MAIN MENU");

		GameObject menu = Obj("MenuController");
		MenuController controller = menu.AddComponent<MenuController>();
		controller.logoScreen = logoScreen;
		controller.mainScreen = mainScreen;
		menu.AddComponent<ADintro>();

		// The shop panel starts inactive. Its scripts get no Awake until it is activated, since
		// Host.Wake skips inactive objects, and the program's show command skips its labels until
		// then.
		GameObject shopPanel = Obj("ShopPanel", active: false);
		shopManager shop = shopPanel.AddComponent<shopManager>();
		shop.shopScreenMagentText = Label("MagnetCount", shopPanel);
		shop.shopScreenCoin5XText = Label("Coin5XCount", shopPanel);
		shop.shopScreenRelifeText = Label("RelifeCount", shopPanel);
		shop.totalCoin = Label("TotalCoin", shopPanel);
		shop.Alert = Label("Alert", shopPanel);
		GameObject backButton = Obj("BackButton", active: false);
		Label("BackLabel", backButton, "Back");
		// Buttons holds both inactive objects directly. GameObject.Find in this host searches only
		// active objects, so they could not be looked up by name.
		Buttons buttons = Obj("Buttons").AddComponent<Buttons>();
		buttons.button = backButton;
		buttons.panel = shopPanel;

		GameObject videoButton = Obj("VideoButton");
		videoButton.AddComponent<VideoAD>();
		Label("VideoLabel", videoButton, "Watch a video for 300 coins");
	}

	static void Game() {
		GameControl control = Obj("GameControl").AddComponent<GameControl>();
		Obj("GameAttribute").AddComponent<GameAttribute>();

		// The camera starts at x 13.02 and is 2 × 7.5 × 16/9 ≈ 26.67 units wide.
		// WorldToViewportPoint therefore gives the player (-9.05 - 13.02) / 26.67 + 0.5 ≈ -0.33 at
		// the start, which is left of the view.
		GameObject player = Obj("2D Character", x: -9.045844f, y: 2.879091f);
		player.tag = "Player";
		player.AddComponent<Rigidbody2D>().gravityScale = 3;
		Box(player, 1, 2);
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Animator>();
		PlatformerCharacter2D character = player.AddComponent<PlatformerCharacter2D>();
		// These two fields go through Host.SetField, which also reaches non-public fields. The
		// mask 1 << GroundLayer is 256, so only objects on layer 8, such as the strips and
		// StartGround below, match it.
		Host.SetField(character, "whatIsGround", (LayerMask)(1 << GroundLayer));
		Host.SetField(character, "jumpForce", 800f);
		player.AddComponent<Platformer2DUserControl>();
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		health.explosion = Host.Prefab("Explosion");
		health.ouchClips = new[] { new AudioClip { name = "Ouch" } };
		Obj("GroundCheck", player, 0, -1);
		Obj("CeilingCheck", player, 0, 1);
		Obj("UniGroundCheck", player, 0, -1);
		GameObject magnet = Obj("Magnet", player);
		magnet.tag = "magnet";
		CircleCollider2D reach = magnet.AddComponent<CircleCollider2D>();
		reach.isTrigger = true;
		reach.radius = 6;
		magnet.AddComponent<Magnet>();
		character.magnet = magnet;

		GameObject lifeDisplay = Obj("UI_life Display", x: -9, y: 4.5f);
		lifeDisplay.tag = "HealthBar";
		lifeDisplay.AddComponent<FollowPlayer>().offset = new Vector3(0, 1.6f, 0);
		Obj("lifebar", lifeDisplay).AddComponent<SpriteRenderer>();
		Obj("Moving LayerObj").AddComponent<Animator>();

		GameObject soundObj = Obj("SoundManager");
		SoundManager sound = soundObj.AddComponent<SoundManager>();
		// SoundManager.PlayingSound picks clips by name, so only a request for "HitObj" finds this
		// clip.
		sound.clips = new[] { new AudioClip { name = "HitObj" } };
		// Both start disabled. Host.Wake ignores enabled, so Awake still runs and sets
		// SoundManager.instance, while the stub AudioSource logs a sound only once it is enabled.
		sound.enabled = false;
		soundObj.AddComponent<AudioSource>().enabled = false;

		GameObject cam = Obj("Main Camera", x: 13.01575f, y: -1.366024f);
		cam.tag = "MainCamera";
		// Obj left z at 0, so the camera is moved back to z -10. The stub camera's viewport maths
		// uses only the z difference.
		cam.transform.position = new Vector3(13.01575f, -1.366024f, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothCamera2D>().target = player.transform;
		// Host.Prefab objects are templates: they are outside SceneObjects and are never woken or
		// updated. Only their Instantiate copies, which are not templates, take part in the scene.
		GameObject enemy = Box(Host.Prefab("Enemy"), 1, 1);
		enemy.tag = "Enemy";
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<SpriteRenderer>();
		// The spawner is a child of the camera, 12 right and 9 up of it, so its world position
		// moves with the camera.
		Obj("Spawner", cam, 12, 9).AddComponent<SpawnScript>().obj = new[] { enemy };

		BgWorld world = Obj("BgWorld").AddComponent<BgWorld>();
		world.spawn_Prefab = Host.Prefab("BgSpawn");
		// Four ground strip prefabs, GreenStrip01 to GreenStrip04, are built here, each a 24 by 2
		// box on the ground layer.
		for (int i = 1; i <= 4; i++) {
			GameObject strip = Box(Host.Prefab("GreenStrip0" + i), 24, 2);
			strip.layer = GroundLayer;
			strip.AddComponent<BgItem>();
			strip.AddComponent<SpriteRenderer>();
			world.gnd_Prefab.Add(strip);
		}
		GameObject coin = Host.Prefab("Coin");
		coin.tag = "Item";
		Item item = coin.AddComponent<Item>();
		item.typeItem = Item.TypeItem.Coin;
		item.effectHit = Host.Prefab("CoinEffect");
		item.spritesList = new List<Sprite> { new Sprite(), new Sprite() };
		item.speedMove = 3;
		coin.AddComponent<CircleCollider2D>().isTrigger = true;
		coin.AddComponent<SpriteRenderer>();
		world.item_Prefab.Add(coin);

		// The start floor is on layer 8, so the character's ground mask includes it. The player
		// begins above it at y 2.88.
		Box(Obj("StartGround", x: -10, y: 0.5f), 60, 2).layer = GroundLayer;
		GameObject splash = Host.Prefab("Splash");
		// Falling and Remover share one Splash prefab. Falling's box is a trigger 100000 wide, set
		// low at y -14.
		Box(Obj("Falling", x: 40000, y: -14), 100000, 2, true).AddComponent<Falling>().splash = splash;
		Remover remover = Box(Obj("Remover", x: 10, y: 2), 1, 1, true).AddComponent<Remover>();
		remover.splash = splash;
		remover.character = player;
		GameObject obstacle = Box(Obj("Obstacle", x: 18, y: 2.5f), 1, 1, true);
		obstacle.tag = "Item";
		obstacle.AddComponent<Item>().typeItem = Item.TypeItem.Obstacle;
		obstacle.AddComponent<SpriteRenderer>();

		// The game over, relife and count panels all start inactive, so their labels stay out of
		// show until something activates them. GameControl and powerUpManager hold them by
		// reference.
		GameObject gameOverScreen = Obj("GameOverScreen", active: false);
		gameOverText gameOver = gameOverScreen.AddComponent<gameOverText>();
		gameOver.Coin = Label("RunCoins", gameOverScreen);
		gameOver.TotalCoin = Label("TotalCoins", gameOverScreen);
		gameOver.Distance = Label("RunDistance", gameOverScreen);
		gameOver.BestDistance = Label("BestDistance", gameOverScreen);
		GameObject relifePanel = Obj("RelifePanel", active: false);
		control.gameOverScreen = gameOverScreen;
		control.relifePowerUp = relifePanel;
		control.relifeCoundLabel = Label("RelifeCountdown", relifePanel);
		control.character = player;

		GameObject countPanel = Obj("CountPanel", active: false);
		powerUpManager powerUps = Obj("PowerUps").AddComponent<powerUpManager>();
		powerUps.coundpanel = countPanel;
		powerUps.CoundText = Label("PowerUpCountdown", countPanel);
		// These two button labels sit at the scene root and are active from the start. The relife
		// button, by contrast, is a child of the inactive relife panel.
		powerUps.magnetBut = Label("MagnetButton", null, "Magnet").gameObject;
		powerUps.fiveXBut = Label("FiveXButton", null, "5X").gameObject;
		powerUps.relifeBut = Label("RelifeButton", relifePanel, "Relife").gameObject;

		GameObject hud = Obj("HUD");
		scoreBoard board = hud.AddComponent<scoreBoard>();
		board.Coin = Label("CoinText", hud);
		board.Distance = Label("DistanceText", hud);
		// The program's show command reads both Text and GUIText, so the HUD labels and these two
		// GUIText objects print whatever their scripts write into them.
		GameObject coinGui = Obj("CoinGUI");
		coinGui.AddComponent<GUIText>();
		coinGui.AddComponent<coinScript>();
		GameObject scoreGui = Obj("ScoreGUI");
		scoreGui.AddComponent<GUIText>();
		scoreGui.AddComponent<scoreScript>();
	}
}
