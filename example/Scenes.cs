// Unity's scene files, in code: when the stand-in loads a scene (SceneManager.sceneLoaded) this
// builds its objects and prefabs and sets the scripts' inspector fields.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds each scene's objects in code; Play.Start subscribes Build to SceneManager.sceneLoaded
/// before it loads "Menu".
/// </summary>
public static class Scenes
{
	public static void Build(Scene scene, LoadSceneMode mode)
	{
		// A scene name not listed here builds nothing. The three levels share one layout and
		// differ only in the scene their LevelEnd loads: Scene1 leads to Scene2, Scene2 to Scene3
		// and Scene3 back to Scene1, so the levels cycle.
		if (scene.name == "Menu") Menu();
		else if (scene.name == "InGame-Scene1") Level("InGame-Scene2");
		else if (scene.name == "InGame-Scene2") Level("InGame-Scene3");
		else if (scene.name == "InGame-Scene3") Level("InGame-Scene1");
	}

	/// <summary>
	/// The menu scene also builds what the levels rely on through the GameManager: the HUD, both
	/// player prefabs and the fade prefabs, plus the objects that carry over between scenes.
	/// </summary>
	static void Menu()
	{
		// The HUD: kept by the GameManager, hidden until a level starts. Canvas units are screen pixels.
		GameObject canvas = Obj("Canvas", null, 0, 0);
		// BloodEject, TouchCircle and a Sounds child hang under the GameManager object, while the
		// canvas is a separate root reached through gm.Canvas.
		GameObject go = Obj("GameManager", null, 0, 0);
		GameManager gm = go.AddComponent<GameManager>();
		gm.Canvas = canvas;
		gm.ScoreText = Obj("ScoreText", canvas, 0, 0).AddComponent<Text>();
		gm.ScoreText.text = "Score: 0";
		gm.ScoreAnimator = gm.ScoreText.gameObject.AddComponent<Animator>();
		// Only the pistol icon starts opaque; the Mp5 and shotgun icons start at alpha 0.
		gm.GunPistolIcon = Icon("GunPistolIcon", canvas, 1);
		gm.GunMp5Icon = Icon("GunMp5Icon", canvas, 0);
		gm.GunShotgunIcon = Icon("GunShotgunIcon", canvas, 0);
		// Both start hidden; Status prints "Replay shown" and "Game over" from their activeSelf.
		gm.ReplayButton = Hidden(Obj("ReplayButton", canvas, 0, 0));
		gm.GameOver = Hidden(Obj("GameOver", canvas, 0, 0));
		// On-screen arrows at the lower left: left (0-140, 70-210), right (280-420, 70-210),
		// up (140-280, 140-280), down (140-280, 0-140)
		gm.PanelButton = Rect("PanelButton", canvas, 0, 0, 420, 280);
		// The arrow names matter: when the finger lifts, Play's touch command sends "On" + the
		// pressed object's name + "Up" to the GameManager, so LeftButton is released through
		// OnLeftButtonUp, and renaming an arrow changes the message sent.
		Arrow(gm.PanelButton, "LeftButton", 0, 70, gm.OnLeftButtonDown);
		Arrow(gm.PanelButton, "RightButton", 280, 70, gm.OnRightButtonDown);
		Arrow(gm.PanelButton, "UpButton", 140, 140, gm.OnUpButtonDown);
		// Only the down arrow's RectTransform is kept on the GameManager; the other three are
		// reached only through their press listeners.
		gm.DownButton = Arrow(gm.PanelButton, "DownButton", 140, 0, gm.OnDownButtonDown);
		canvas.SetActive(false);
		Hidden(Obj("BloodEject", go, 0, 0)).AddComponent<SpriteRenderer>();
		GameObject circle = Obj("TouchCircle", go, 0, 0);
		// The touch circle starts fully transparent.
		circle.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		circle.AddComponent<TouchCircleController>();
		GameObject sounds = Sounds(go);
		gm.EnemyDestroySound = Snd("EnemyDestroySound", sounds);
		gm.SelectSound = Snd("SelectSound", sounds);
		// Each call builds a separate player with its own shot-circle and large-blood prefabs, so
		// two of each exist once the menu is built.
		gm.PlayerRedPrefab = Player(new Color(1, 0, 0, 1));
		gm.PlayerGreenPrefab = Player(new Color(0, 1, 0, 1));
		// Both fade rectangles start at alpha 0, one black and one red.
		gm.SmallRectanglePrefab = Fade("SmallRectangle", new Color(0, 0, 0, 0));
		gm.SmallRectangleRedPrefab = Fade("SmallRectangleRed", new Color(1, 0, 0, 0));

		// BackgroundMusic, AdsController and SoundController are scene roots, which
		// DontDestroyOnLoad requires in Unity.
		GameObject music = Obj("BackgroundMusic", null, 0, 0);
		// In Unity, AddComponent runs Awake at once, and BackgroundMusicController's Awake fetches
		// the AudioSource, so the source has to be added first.
		music.AddComponent<AudioSource>().loop = true;
		music.AddComponent<BackgroundMusicController>();
		GameObject ads = Obj("AdsController", null, 0, 0);
		ads.AddComponent<AdsController>();
		ads.AddComponent<MyDontDestroyOnLoad>();
		GameObject menuSounds = Obj("SoundController", null, 0, 0);
		menuSounds.AddComponent<SoundController>();
		// One MenuSelectSound, under the root SoundController, is shared by both menu controllers.
		AudioSource select = Snd("MenuSelectSound", menuSounds);

		// The menu: its buttons send to "Menu"; Group2 is the options page
		GameObject menu = Obj("Menu", null, 0, 0);
		// Both pages live under Menu; Group2 is hidden only at the end, after its toggles and
		// dropdown are built.
		GameObject group1 = Obj("Group1", menu, 0, 0), group2 = Obj("Group2", menu, 0, 0);
		// MenuController1 and MenuController2 get the same two pages and the same select sound.
		MenuController1 m1 = menu.AddComponent<MenuController1>();
		m1.group1 = group1;
		m1.group2 = group2;
		m1.SelectSound = select;
		MenuController2 m2 = menu.AddComponent<MenuController2>();
		m2.group1 = group1;
		m2.group2 = group2;
		m2.SelectSound = select;
		MenuGraphicsController g = menu.AddComponent<MenuGraphicsController>();
		g.BackgroundImageAndroid = Art("BackgroundImageAndroid", menu);
		g.BackgroundImageiOS = Art("BackgroundImageiOS", menu);
		g.SnowAndroid = Art("SnowAndroid", menu);
		g.SnowiOS = Art("SnowiOS", menu);
		g.LikeAndroid = Art("LikeAndroid", menu);
		g.LikeiOS = Art("LikeiOS", menu);
		g.SubTitleText = Obj("SubTitle", menu, 0, 0).AddComponent<Text>();
		GameObject fx = Obj("SnowEffects", menu, 0, 0);
		// The rotator gets SnowAndroid in its clockwise list and SnowiOS in its counterclockwise
		// list; the scaller targets SnowAndroid and the translator SnowiOS.
		SpriteMaskExample06Rotator rot = fx.AddComponent<SpriteMaskExample06Rotator>();
		rot.clockwise = new[] { g.SnowAndroid.transform };
		rot.counterclockwise = new[] { g.SnowiOS.transform };
		fx.AddComponent<SpriteMaskExample06Scaller>().target = g.SnowAndroid.transform;
		SpriteMaskExample06Translator tr = fx.AddComponent<SpriteMaskExample06Translator>();
		tr.target = g.SnowiOS.transform;
		tr.max = new Vector2(0, 1);
		MusicSoundToggleController t = menu.AddComponent<MusicSoundToggleController>();
		t.SoundToggle = Obj("SoundToggle", group2, 0, 0).AddComponent<Toggle>();
		// The listener drops the bool and passes the Toggle itself, so the handler must read the
		// new state from isOn; Play's toggle command flips isOn before it invokes, so the two
		// agree.
		t.SoundToggle.onValueChanged.AddListener(on => t.EnableSound(t.SoundToggle));
		t.MusicToggle = Obj("MusicToggle", group2, 0, 0).AddComponent<Toggle>();
		t.MusicToggle.onValueChanged.AddListener(on => t.EnableMusic(t.MusicToggle));
		Dropdown dd = Obj("GraphicsDropdown", group2, 0, 0).AddComponent<Dropdown>();
		// The dropdown handler likewise gets the Dropdown itself; Play's dropdown command sets
		// value before invoking.
		dd.onValueChanged.AddListener(v => g.OnGraphicsChanged(dd));
		group2.SetActive(false);
	}

	// A level: the player starts at x -6 on the ground (top at y -2.5); GunShotGun lies behind
	// him at -8.5, GunMp5 ahead at -3.5; the first spawn trigger (x -1) wakes the four walkers
	// (x 10-19, walking left), the second (x 24) the monk and the boss; the level ends at x 45.
	static void Level(string next)
	{
		GameObject cam = Obj("Main Camera", null, 0, 0);
		// At z -10 the camera sits in front of the sprites at z 0; the MainCamera tag lets
		// Camera.main find it, and orthographic size 5 shows 10 units of height, y -5 to 5.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 5;
		// A 4-unit-tall box centred at y -0.4 reaches down to y -2.4, 0.1 above the ground's top;
		// enemies are placed at the same height.
		cam.AddComponent<MyCameraController>().StartPosition = Obj("StartPosition", null, -6, -0.4f).transform;
		cam.AddComponent<FPSDisplay>();
		// Solid 2×20 walls at x -10 and x 80 close off both ends of the level.
		Box(Obj("BeginScene", null, -10, 0), 2, 20, false);
		Box(Obj("EndScene", null, 80, 0), 2, 20, false);
		// Centred at x 35 with width 100, the ground spans x -15 to 85, past both walls; centred
		// at y -3 with height 1, its top is at -2.5.
		GameObject ground = Obj("ground", null, 35, -3);
		ground.tag = "ground";
		Box(ground, 100, 1, false);
		Obj("Scene1Start", null, 0, 0).AddComponent<Scene1Start>();
		GameObject hints = Obj("InstructionFirstTime", null, 0, 0);
		InstructionFirstTime inst = hints.AddComponent<InstructionFirstTime>();
		// The array order is the tutorial order: ChangeToStep(n) hides StepHints[n-1] and then
		// shows StepHints[n]. Step 1 hides the walk hint and shows the jump hint, while step 3,
		// past the last index, ends the tutorial.
		inst.StepHints = new[] { Hidden(Obj("WalkHint", hints, 0, 0)), Hidden(Obj("JumpHint", hints, 0, 0)), Hidden(Obj("CrouchHint", hints, 0, 0)) };
		inst.ShootHint = Hidden(Obj("ShootHint", hints, 0, 0));
		// Both guns are 0.6 trigger squares spanning y -1.8 to -1.2, inside the player box's
		// height of y -2.4 to 1.6.
		Box(Obj("GunMp5", null, -3.5f, -1.5f), 0.6f, 0.6f, true);
		Box(Obj("GunShotGun", null, -8.5f, -1.5f), 0.6f, 0.6f, true);
		// The arguments run first, so each enemy is built, already inactive, before its trigger,
		// which keeps them in its enemies array.
		Spawn("SpawnEnemyTrigger", -1, SawMan(10), OnePunch(13), VestMan(16), Witch(19));
		Spawn("SpawnEnemyTrigger2", 24, Monk(30), Boss(36));
		GameObject end = Obj("LevelEnd", null, 45, 0);
		// LoadScene gets the next scene's name, the one chosen in Build.
		Box(end, 1, 10, true);
		end.AddComponent<LoadScene>().SceneToLoad = next;
	}

	// The player prefab, red or green: body (child 0) with head, neck, torso, legs and the arm
	// whose hand holds the three guns; drag 4 keeps walking near 4 units/s, gravity 3 lands a
	// jump in about 0.8 s.
	static GameObject Player(Color color)
	{
		GameObject p = Obj("PlayerParent", null, 0, 0);
		p.tag = "Player";
		Rigidbody2D rb = p.AddComponent<Rigidbody2D>();
		rb.drag = 4;
		rb.gravityScale = 3;
		// This solid 1.2×4 box, unlike the trigger boxes of the body parts, is what stands on the
		// ground.
		Box(p, 1.2f, 4, false);
		p.AddComponent<AudioSource>();
		// The controller is added before its children exist; its references are filled in below.
		PlayerController pc = p.AddComponent<PlayerController>();
		GameObject body = Obj("Body", p, 0, 0);
		body.AddComponent<Animator>();
		body.AddComponent<SpriteRenderer>().color = color;
		GameObject head = PlayerPart(body, "Head", 0, 1.4f, 0.8f, 0.8f);
		head.AddComponent<PlayerHeadController>().playerController = pc;
		// The head's collider is the trigger box PlayerPart added.
		pc.headCollider = head.GetComponent<Collider2D>();
		// The neck and HandCircle are bare points with no collider.
		pc.neckCircle = Obj("Neck", body, 0, 0.9f);
		pc.neckCircle.AddComponent<PlayerNeckController>().playerController = pc;
		PlayerPart(body, "Torso", 0, 0.3f, 1, 1.2f);
		PlayerPart(body, "Legs", 0, -1.3f, 1, 1.4f);
		// The arm's Animator becomes leftHandParent. The guns are children of the hand, 0.5 out,
		// so they follow the arm.
		GameObject arm = Obj("Arm", body, 0.2f, 0.5f);
		pc.leftHandParent = arm.AddComponent<Animator>();
		GameObject hand = Obj("Hand", arm, 0, 0);
		pc.leftHand = hand.transform;
		pc.gunPistol = Gun("Pistol", hand);
		pc.gunMp5 = Gun("Mp5", hand);
		pc.gunShotGun = Gun("Shotgun", hand);
		// LowerHand is a PlayerPart on the hand, and HandCircle sits 0.3 farther out on it.
		pc.leftLowerHand = PlayerPart(hand, "LowerHand", 0.4f, 0, 0.5f, 0.3f);
		pc.handCircle = Obj("HandCircle", pc.leftLowerHand, 0.3f, 0);
		pc.bloodEffect1 = Hidden(Obj("Blood1", body, 0, 0));
		pc.bloodEffect2 = Hidden(Obj("Blood2", body, 0, 0));
		pc.bloodEffect3 = Hidden(Obj("Blood3", body, 0, 0));
		pc.bloodEffect4 = Hidden(Obj("Blood4", body, 0, 0));
		GameObject sounds = Sounds(p);
		pc.deagleSound = Snd("DeagleSound", sounds);
		pc.shotgunSound = Snd("ShotgunSound", sounds);
		pc.hitSound = Snd("HitSound", sounds);
		pc.dragonDeadthSound = Snd("DragonDeathSound", sounds);
		pc.mp5Sound = Snd("Mp5Sound", sounds);
		// The shot circle: a trigger circle and, as child 0, the hole sprite with its box
		GameObject shot = Obj("ShotCirclePref1", null, 0, 0);
		shot.AddComponent<SpriteRenderer>();
		shot.AddComponent<CircleCollider2D>().isTrigger = true;
		// Zero gravity keeps the shot circle where it is placed.
		shot.AddComponent<Rigidbody2D>().gravityScale = 0;
		shot.AddComponent<ShotCircleController>();
		GameObject hole = Obj("Hole", shot, 0, 0);
		hole.layer = LayerMask.NameToLayer("Hole");
		// The layer collision matrix: the hole box meets no enemy body part, only its BloodBox
		Physics2D.IgnoreLayerCollision(hole.layer, LayerMask.NameToLayer("Body"));
		hole.AddComponent<SpriteRenderer>();
		Box(hole, 1, 1, true);
		Host.MakePrefab(shot);
		// The pistol and the shotgun share one shot-circle prefab.
		pc.pistolShotCirclePref = pc.shotGunShotCirclePref = shot;
		GameObject blood = Obj("LargeBlood", null, 0, 0);
		// The SpriteRenderer is added in the same statement and handed to the destroy script as
		// sr.
		blood.AddComponent<SpriteMaskExample07DestroyBlood>().sr = blood.AddComponent<SpriteRenderer>();
		Host.MakePrefab(blood);
		pc.largeBloodPrefab = blood;
		// The player itself is passed to MakePrefab only after all its children and references are
		// set.
		Host.MakePrefab(p);
		return p;
	}

	// Enemies: a trigger box, an Animator, head and torso tagged "Body"; inactive until spawned.
	// The saw man's torso is masked (a bullet hole stays), with a BloodBox over its middle.
	static T Enemy<T>(string name, float x, float speed, bool masked = false) where T : EnemyController
	{
		// No Rigidbody2D is added and the box is a trigger, so gravity does not move an enemy and
		// it does not push against the ground.
		GameObject e = Obj(name, null, x, -0.4f);
		Box(e, 1.2f, 4, true);
		e.AddComponent<Animator>();
		e.AddComponent<AudioSource>();
		T c = e.AddComponent<T>();
		// Walkers get -1 here; the monk and the boss get 0.
		c.movingSpeedX = speed;
		c.healthPoint = 100;
		// Offsets are from the root: the head at local y 1.1 sits at world y 0.7 for a root at
		// -0.4.
		Part(e, "Head", 0, 1.1f, 0.8f, 0.8f).IsHeadPart = true;
		// BloodBox is made only for masked enemies and keeps the default layer, unlike the parts,
		// which are on the Body layer; its 0.6 square is centred on the torso.
		if (masked) Box(Obj("BloodBox", e, 0, -0.6f), 0.6f, 0.6f, true);
		BodyPartMaskController torso = Part(e, "Torso", 0, -0.6f, 1, 1.2f);
		torso.IsUpperPart = true;
		if (masked)
		{
			// GetSpriteMask reads this mask from the torso itself. GetInvertedMaskRenderer reads
			// the SpriteRenderer from the object that holds invertedMask, so BloodMask must carry
			// both.
			torso.gameObject.AddComponent<SpriteMask>();
			GameObject mask = Obj("BloodMask", torso.gameObject, 0, 0);
			mask.AddComponent<SpriteRenderer>().sortingOrder = 10;
			torso.invertedMask = mask.AddComponent<SpriteMask>();
		}
		// The legs get neither flag.
		Part(e, "Legs", 0, -1.7f, 1, 1);
		// The enemy is deactivated last, after every child and field is set.
		e.SetActive(false);
		return c;
	}

	static GameObject SawMan(float x)
	{
		EnemyOldSawManController1 c = Enemy<EnemyOldSawManController1>("SawMan", x, -1, true);
		// The wrist point at (-0.8, 0.3) is on the left of the body, and the saw below sits at the
		// same offset.
		c.WristCircle = Wrist(c, -0.8f, 0.3f);
		c.LowerRightHandCircle = Obj("LowerRightHandCircle", c.gameObject, -0.6f, 0.3f);
		c.cutHeadSound = Snd("CutHeadSound", Sounds(c.gameObject));
		// Play.Clips sends the kill-clip events to a child named exactly "Rig" when there is one,
		// else to the enemy root, so this name decides that the subscript receives them.
		GameObject rig = Obj("Rig", c.gameObject, 0, 0);
		EnemyOldSawManSubscript1 s = rig.AddComponent<EnemyOldSawManSubscript1>();
		GameObject saw = Obj("Saw", rig, -0.8f, 0.3f);
		saw.AddComponent<SawController>();
		s.SawRenderer = saw.AddComponent<SpriteRenderer>();
		GameObject sounds = Sounds(rig);
		s.sawSound1 = Snd("SawSound1", sounds);
		s.sawSound2 = Snd("SawSound2", sounds);
		s.cutSound = Snd("CutSound", sounds);
		s.blood = Hidden(Obj("SawBlood", rig, 0, 0));
		return c.gameObject;
	}

	static GameObject OnePunch(float x)
	{
		EnemyOnePunchManController1 c = Enemy<EnemyOnePunchManController1>("OnePunchMan", x, -1);
		c.WristCircle = Wrist(c, -0.8f, 0.3f);
		c.LowerRightHandCircle = Obj("LowerRightHandCircle", c.gameObject, -0.6f, 0.3f);
		c.cutHeadSound = Snd("CutHeadSound", Sounds(c.gameObject));
		GameObject rig = Obj("Rig", c.gameObject, 0, 0);
		EnemyOnePunchSubscript1 s = rig.AddComponent<EnemyOnePunchSubscript1>();
		// Heart and Hand share one point, next to the lower right hand circle.
		s.HeartRenderer = Obj("Heart", rig, -0.6f, 0.3f).AddComponent<SpriteRenderer>();
		s.HandRenderer = Obj("Hand", rig, -0.6f, 0.3f).AddComponent<SpriteRenderer>();
		return c.gameObject;
	}

	static GameObject VestMan(float x)
	{
		EnemyVestManController1 c = Enemy<EnemyVestManController1>("VestMan", x, -1);
		c.WristCircle = Wrist(c, -0.8f, 0.3f);
		c.LowerRightHandCircle = Obj("LowerRightHandCircle", c.gameObject, -0.6f, 0.3f);
		c.cutHeadSound = Snd("CutHeadSound", Sounds(c.gameObject));
		// The vest man's Rig holds only the subscript.
		Obj("Rig", c.gameObject, 0, 0).AddComponent<EnemyVestManSubscript1>();
		return c.gameObject;
	}

	static GameObject Witch(float x)
	{
		EnemyWitchController1 c = Enemy<EnemyWitchController1>("Witch", x, -1);
		// The witch's wrist sits higher, at y 0.8, and she gets no LowerRightHandCircle.
		c.Wrist = Wrist(c, -0.8f, 0.8f);
		c.cutHeadSound = Snd("CutHeadSound", Sounds(c.gameObject));
		c.deadType = 1;
		return c.gameObject;
	}

	// The monk roams (stays put otherwise); its fireball flies left, its lightning strikes from above.
	static GameObject Monk(float x)
	{
		EnemyMonkController1 c = Enemy<EnemyMonkController1>("Monk", x, 0);
		c.LowerRightHandCircle = Obj("LowerRightHandCircle", c.gameObject, -0.6f, 0.3f);
		c.auraEffect = Obj("Aura", c.gameObject, 0, 0);
		c.cutHeadSound = Snd("CutHeadSound", Sounds(c.gameObject));
		GameObject fire = Obj("FireBall", null, 0, 0);
		// The fireball is a gravity-free trigger circle.
		fire.AddComponent<Rigidbody2D>().gravityScale = 0;
		fire.AddComponent<CircleCollider2D>().isTrigger = true;
		FireBallController f = fire.AddComponent<FireBallController>();
		f.speedX = -100;
		f.fireMid = Obj("FireMid", fire, 0, 0).AddComponent<ParticleSystem>();
		Host.MakePrefab(fire);
		c.fireBasePrefab = fire;
		GameObject bolt = Obj("Lightning", null, 0, 0);
		// The lightning is a tall 1×6 trigger.
		Box(bolt, 1, 6, true);
		bolt.AddComponent<LightningStrikeController>();
		Host.MakePrefab(bolt);
		c.lightningPrefab = bolt;
		return c.gameObject;
	}

	static GameObject Boss(float x)
	{
		EnemyBossController c = Enemy<EnemyBossController>("Boss", x, 0);
		// Play.Clips counts the knives as back only while both find this boss with
		// GetComponentInParent, so a knife root has to stay under the boss when it is not thrown.
		c.LeftKnife = Knife<LeftBossKnifeController>(c, "LeftKnife", -0.9f);
		c.RightKnife = Knife<RightBossKnifeController>(c, "RightKnife", 0.9f);
		return c.gameObject;
	}

	// A knife: root (moves), child (the arc), grandchild (the spinning blade, tagged "BossKnife").
	static T Knife<T>(EnemyBossController boss, string name, float x) where T : Component
	{
		GameObject k = Obj(name, boss.gameObject, x, 0.5f);
		GameObject blade = Obj("Blade", Obj("Arc", k, 0, 0), 0, 0);
		blade.tag = "BossKnife";
		blade.AddComponent<SpriteRenderer>();
		Box(blade, 0.8f, 0.3f, true);
		// The knife script goes on the root last, after Arc and Blade exist.
		return k.AddComponent<T>();
	}

	static GameObject Wrist(EnemyController c, float x, float y)
	{
		GameObject w = Obj("Wrist", c.gameObject, x, y);
		Box(w, 0.3f, 0.3f, true);
		// Each wrist links back to its enemy through enemyController1.
		w.AddComponent<WristController>().enemyController1 = c;
		return w;
	}

	static void Spawn(string name, float x, params GameObject[] enemies)
	{
		GameObject t = Obj(name, null, x, 0);
		Box(t, 1, 10, true);
		t.AddComponent<SpawnEnemyTrigger>().enemies = enemies;
	}

	static GameObject Obj(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		// The position is set after parenting, so it is local. A Torso at y -0.6 under a root at y
		// -0.4 ends up at world y -1.0, while roots (parent null) sit exactly at (x, y).
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
	{
		BoxCollider2D b = go.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		b.isTrigger = trigger;
		return b;
	}

	static GameObject Hidden(GameObject go)
	{
		// The same object is returned, so calls can be chained.
		go.SetActive(false);
		return go;
	}

	// A child "Sounds" whose SoundController mutes the sounds put under it while sound is off.
	static GameObject Sounds(GameObject parent)
	{
		GameObject sounds = Obj("Sounds", parent, 0, 0);
		sounds.AddComponent<SoundController>();
		return sounds;
	}

	static AudioSource Snd(string name, GameObject parent)
	{
		// The child is named after the sound.
		return Obj(name, parent, 0, 0).AddComponent<AudioSource>();
	}

	static GameObject Art(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent, 0, 0);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static GameObject Icon(string name, GameObject canvas, float alpha)
	{
		GameObject go = Obj(name, canvas, 0, 0);
		// The icon is white, with the given alpha.
		go.AddComponent<Image>().color = new Color(1, 1, 1, alpha);
		return go;
	}

	static GameObject Gun(string name, GameObject hand)
	{
		GameObject go = Obj(name, hand, 0.5f, 0);
		go.AddComponent<Animator>();
		return go;
	}

	static GameObject PlayerPart(GameObject parent, string name, float x, float y, float w, float h)
	{
		GameObject go = Obj(name, parent, x, y);
		Box(go, w, h, true);
		go.AddComponent<PlayerBodyPartController>();
		return go;
	}

	static BodyPartMaskController Part(GameObject e, string name, float x, float y, float w, float h)
	{
		GameObject go = Obj(name, e, x, y);
		// Tag and layer are both "Body"; the player's Hole layer is set to ignore this layer.
		go.tag = "Body";
		go.layer = LayerMask.NameToLayer("Body");
		go.AddComponent<SpriteRenderer>();
		Box(go, w, h, true);
		return go.AddComponent<BodyPartMaskController>();
	}

	static GameObject Fade(string name, Color color)
	{
		GameObject go = Obj(name, null, 0, 0);
		go.AddComponent<SpriteRenderer>().color = color;
		// A hidden-free root with only a sprite, made a prefab straight away.
		Host.MakePrefab(go);
		return go;
	}

	static RectTransform Rect(string name, GameObject parent, float x, float y, float w, float h)
	{
		// RectTransform is asked for in the constructor, so go.transform is a RectTransform and
		// the cast below holds.
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		RectTransform r = (RectTransform)go.transform;
		// The rect starts at (0, 0), so localPosition is the lower-left corner: an arrow at (280,
		// 70) covers x 280 to 420.
		r.rect = new UnityEngine.Rect(0, 0, w, h);
		return r;
	}

	// An arrow button: a press (PointerDownTrigger) calls the GameManager.
	static RectTransform Arrow(RectTransform panel, string name, float x, float y, System.Action press)
	{
		RectTransform r = Rect(name, panel.gameObject, x, y, 140, 140);
		PointerDownTrigger t = r.gameObject.AddComponent<PointerDownTrigger>();
		// Each arrow gets a new TriggerEvent, and its listener discards the event data and calls
		// press.
		t.onPointerDown = new EventTrigger.TriggerEvent();
		t.onPointerDown.AddListener(e => press());
		return r;
	}
}
