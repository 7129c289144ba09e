// One test for each job in shared/JOBS.md.
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The tests run one at a time because the assembly turns parallel runs off, and they share
/// GameManager.instance, the redirected console and PlayerPrefs.path; each one begins anew through
/// Start or StartLevel.
/// </summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Each row gives a platform and the expected mobile and green-style flags: Linux is desktop
	/// and green, iPhone is mobile and red, and Android is mobile and green.
	/// </summary>
	[Theory]
	[InlineData("LinuxPlayer", false, true)]
	[InlineData("IPhonePlayer", true, false)]
	[InlineData("Android", true, true)]
	public void Job01_StartLevel(string platform, bool mobile, bool green)
	{
		Start(platform);
		GameManager gm = GM;
		// The in-game canvas is inactive on the menu. Two frames after key 1 the scene has
		// switched, because the load lands at the end of a frame.
		Assert.False(gm.Canvas.activeSelf);
		Run("key Alpha1 1", "frames 2");
		Assert.Equal("InGame-Scene1", SceneManager.GetActiveScene().name);
		// The GameManager object must be the one that existed before the load, not a new instance.
		Assert.Same(gm, GM);
		Assert.True(gm.Canvas.activeInHierarchy);
		Assert.True(Find("AdsController"));
		Assert.Equal(mobile, gm.isMobilePlatform);
		Assert.Equal(green, gm.isGreenStyle);
		// The first child's sprite has green 1 in the green style and 0 otherwise.
		Assert.Equal(green ? 1 : 0, Player.transform.GetChild(0).GetComponent<SpriteRenderer>().color.g);
		Assert.Equal(Find("StartPosition").transform.position.x, Player.transform.position.x, 2);
		// The player starts holding only the gun numbered 0.
		Assert.Equal(new[] { 0 }, Player.listGuns);
	}

	[Fact]
	public void Job02_MoveWithKeys()
	{
		StartLevel();
		// On desktop none of the tutorial hints is shown.
		Assert.DoesNotContain(Find("InstructionFirstTime").GetComponent<InstructionFirstTime>().StepHints, h => h.activeSelf);
		float x = Player.transform.position.x;
		Run("key RightArrow 25");
		// Twenty-five frames of right arrow must move him more than one unit, and 50 frames of
		// left must then move him more than one unit back.
		Assert.True(Player.transform.position.x > x + 1);
		x = Player.transform.position.x;
		Run("key LeftArrow 50");
		Assert.True(Player.transform.position.x < x - 1);
		// BeginScene (x -10, 2 wide) stops him
		Run("key LeftArrow 150");
		// With precision 1 both values are rounded to one decimal, so any x from about -8.45 to
		// -8.35 passes.
		Assert.Equal(-8.4f, Player.transform.position.x, 1);
		Run("key UpArrow 1");
		Assert.True(Player.isJumping);
		// He must land, with isJumping back to false, within 100 frames before the crouch is
		// checked.
		Until(() => !Player.isJumping, 100);
		// Walking right, then Down too: he crouches and stops
		Run("key RightArrow 10", "key RightArrow+DownArrow 50");
		// After the first 50 frames of Right+Down he has settled into the crouch, so 20 more must
		// leave x unchanged at one decimal.
		x = Player.transform.position.x;
		Run("key RightArrow+DownArrow 20");
		Assert.Equal(1, Player.animator.GetInteger("stand"));
		Assert.Equal(x, Player.transform.position.x, 1);
	}

	[Fact]
	public void Job02_MoveWithButtonsAndTutorial()
	{
		StartLevel("Android");
		GameObject[] hints = Find("InstructionFirstTime").GetComponent<InstructionFirstTime>().StepHints;
		float x = Player.transform.position.x;
		// Touch coordinates are screen pixels held for the given number of frames. As the moves
		// show, 350,140 acts as the right button here and 70,140 as the left.
		Run("touch 350 140 25");
		Assert.True(Player.transform.position.x > x + 1);
		x = Player.transform.position.x;
		Run("touch 70 140 50");
		Assert.True(Player.transform.position.x < x - 1);
		// After moving both ways the first hint is already hidden, and 50 idle frames later the
		// second one is up.
		Assert.False(hints[0].activeSelf);
		Run("frames 50");
		Assert.True(hints[1].activeSelf);
		// A touch at 210,210 jumps and hides hint 1. After 60 frames to land, a touch at 210,70
		// crouches, with stand at 1, and downDown is false again once that touch ends.
		Run("touch 210 210 1");
		Assert.True(Player.isJumping);
		Assert.False(hints[1].activeSelf);
		Run("frames 60", "touch 210 70 5");
		Assert.Equal(1, Player.animator.GetInteger("stand"));
		Assert.False(Player.downDown);
		// A finger slid off the down button: a touch elsewhere releases it
		Run("send GameManager OnDownButtonDown", "touch 900 500 1");
		Assert.False(Player.downDown);
		Run("frames 50");
		// Fifty more frames end the tutorial: every hint is hidden and the static instance is
		// null.
		Assert.DoesNotContain(hints, h => h.activeSelf);
		Assert.Null(InstructionFirstTime.instance);
	}

	[Theory]
	[InlineData("LinuxPlayer", "mouse")]
	[InlineData("Android", "touch")]
	public void Job03_AimAndShoot(string platform, string input)
	{
		StartLevel(platform);
		// The target lies 2 units left of and 2 units above the hand, a 45-degree diagonal
		// up-left.
		Vector3 hand = Player.leftHand.position, target = hand + new Vector3(-2, 2, 0);
		// Passing "frames 0" as the follow-up checks isShooting before any further frame runs
		// after the press.
		Click(target, 1, input, "frames 0");
		Assert.True(Player.leftHandParent.GetBool("isShooting"));
		Run("frames 1");
		// The aim vector (-2, 2) gives Atan2(2, -2) = 135 degrees, which the hand's z angle must
		// match to whole degrees.
		Assert.Equal(135, Player.leftHand.eulerAngles.z, 0);
		// Single throws unless exactly one shot circle exists.
		GameObject shot = Object.FindObjectsOfType<ShotCircleController>().Single().gameObject;
		Assert.Equal(target.x, shot.transform.position.x, 1);
		Assert.Equal(target.y, shot.transform.position.y, 1);
		Assert.Equal(1, Count("Sound DeagleSound"));
		// The touch circle is placed on the target at alpha 0.8. Within 20 frames it fades below
		// 0.5 and the shot circle is inactive.
		Assert.Equal(target.x, GM.touchCircle.position.x, 1);
		Assert.Equal(0.8f, GM.touchCircleRenderer.color.a, 1);
		Run("frames 20");
		Assert.True(GM.touchCircleRenderer.color.a < 0.5f);
		Assert.False(shot.activeSelf);
	}

	[Fact]
	public void Job04_CollectAndSwitchGuns()
	{
		StartLevel();
		// Walking left 40 frames picks up the shotgun: it becomes current, its pickup object is
		// gone, and its icon is opaque while the MP5 icon stays at alpha 0.
		Run("key LeftArrow 40");
		Assert.Equal(PlayerController.GUN_SHOTGUN, Player.currentGunType);
		Assert.True(Player.gunShotGun.activeSelf);
		Assert.Null(Find("GunShotGun"));
		Assert.Equal(1, GM.GunShotgunIcon.GetComponent<Image>().color.a);
		Assert.Equal(0, GM.GunMp5Icon.GetComponent<Image>().color.a);
		// Eighty frames to the right reach the MP5, which becomes current with its icon opaque.
		Run("key RightArrow 80");
		Assert.Equal(PlayerController.GUN_MP5, Player.currentGunType);
		Assert.Equal(1, GM.GunMp5Icon.GetComponent<Image>().color.a);
		// Keys 1 and 3 select the pistol and the shotgun, and SwitchGun with argument 1, sent by
		// name, selects the MP5, showing only that gun.
		Run("key Alpha1 1");
		Assert.Equal(PlayerController.GUN_PISTOL, Player.currentGunType);
		Assert.True(Player.gunPistol.activeSelf);
		Assert.False(Player.gunMp5.activeSelf);
		Run("key Alpha3 1");
		Assert.Equal(PlayerController.GUN_SHOTGUN, Player.currentGunType);
		Run("send GameManager SwitchGun 1");
		Assert.Equal(PlayerController.GUN_MP5, Player.currentGunType);
		Assert.True(Player.gunMp5.activeSelf);
		Assert.False(Player.gunShotGun.activeSelf);
	}

	[Fact]
	public void Job05_HitEnemiesAndScore()
	{
		StartLevel();
		Run("key LeftArrow 40");
		WakeWalkers();
		// WakeWalkers walks over the MP5 and makes it current, so key 1 returns to the pistol
		// before the head shot.
		Run("key Alpha1 1");
		InView("SawMan");
		EnemyController saw = Enemy<EnemyController>("SawMan"), other = Enemy<EnemyController>("OnePunchMan");
		Transform head = saw.transform.Find("Head"), torso = saw.transform.Find("Torso");
		float x = saw.transform.position.x, otherX = other.transform.position.x;
		Click(head.gameObject);
		// One pistol head shot leaves SawMan with 40 health and adds 100 to the score, and the
		// label and the increase animation follow.
		Assert.Equal(40, saw.healthPoint);
		Assert.Equal(100, GM.Score);
		Assert.Equal("Score: 100", GM.ScoreText.text);
		Assert.True(GM.ScoreAnimator.GetBool("increase1"));
		Assert.NotNull(head.GetComponent<iTween>());
		// Subtracting OnePunchMan's move over the same span from SawMan's cancels the walking both
		// share, so 0.02 is what the hit alone pushed SawMan.
		Assert.Equal(0.02f, saw.transform.position.x - x - (other.transform.position.x - otherX), 3);
		Assert.True(GM.bloodEject.activeSelf);
		Assert.Equal(1, Count("Sound HitSound"));
		// The masked torso keeps the bullet hole, and a shotgun hole in this upper part
		Run("key Alpha3 1", "frames 25");
		// The torso shot adds 10, so 100 becomes 110. The hole stays active under the torso, and
		// its mask then refuses another hole.
		Click(torso.gameObject);
		Run("frames 20");
		ShotCircleController hole = torso.GetComponentInChildren<ShotCircleController>();
		Assert.True(hole && hole.gameObject.activeInHierarchy);
		Assert.False(torso.GetComponent<BodyPartMaskController>().CanCreateHole());
		Assert.Equal(110, GM.Score);
	}

	[Fact]
	public void Job06_EnemyWalksInKillsAndDies()
	{
		StartLevel();
		WakeWalkers();
		InView("SawMan");
		EnemyController saw = Enemy<EnemyController>("SawMan"), next = Enemy<EnemyController>("OnePunchMan");
		Click(saw.transform.Find("Head").gameObject);
		Run("frames 10");
		// Two head shots 10 frames apart move SawMan onto the Fatality layer.
		Click(saw.transform.Find("Head").gameObject);
		Assert.Equal(LayerMask.NameToLayer("Fatality"), saw.gameObject.layer);
		float x = saw.transform.position.x;
		// SawMan's x then stays fixed for 200 frames. The destroy sound plays between frame 200
		// and frame 300, by which time every shot hole is hidden, and by frame 410 the object is
		// inactive.
		Run("frames 200");
		Assert.Equal(x, saw.transform.position.x);
		Assert.Equal(0, Count("Sound EnemyDestroySound"));
		Run("frames 100");
		Assert.Equal(1, Count("Sound EnemyDestroySound"));
		Assert.DoesNotContain(saw.GetComponentsInChildren<ShotCircleController>(), s => s.gameObject.activeSelf);
		Run("frames 110");
		Assert.False(saw.gameObject.activeSelf);
		// The next one walks on into the player and holds him
		Assert.True(next.transform.position.x < x);
		// The default limit of 1500 frames bounds the wait for the death.
		Until(() => Player.IsDead());
		float edge = Player.GetCollider2D().bounds.max.x;
		// At death the player's right collider edge meets OnePunchMan's left edge to two decimals,
		// and 20 frames later his edge has not moved.
		Assert.Equal(edge, next.GetComponent<Collider2D>().bounds.min.x, 2);
		Run("frames 20");
		Assert.Equal(edge, Player.GetCollider2D().bounds.max.x, 2);
	}

	[Theory]
	[InlineData("SawMan", 4)]
	[InlineData("OnePunchMan", 3)]
	[InlineData("VestMan", 3)]
	[InlineData("Witch", 1)]
	public void Job07_KillFinishers(string killer, int deadType)
	{
		StartLevel();
		WakeWalkers();
		// The one-punch man's idle varies while the button is held
		Run("mouse 640 650 1");
		// random is nonzero in the frame of the click and back to 0 one frame later.
		Assert.NotEqual(0, Enemy<Animator>("OnePunchMan").GetInteger("random"));
		Run("frames 1");
		Assert.Equal(0, Enemy<Animator>("OnePunchMan").GetInteger("random"));
		// corpse starts at 99, far right, so the first walker is shot as soon as it is in view.
		// Each later walker is shot only once it is 1.5 units left of where the one before it
		// died.
		float corpse = 99;
		// TakeWhile kills the walkers listed before the killer, in this order: none for SawMan,
		// SawMan alone for OnePunchMan, SawMan and OnePunchMan for VestMan, and all three for the
		// Witch.
		foreach (string name in new[] { "SawMan", "OnePunchMan", "VestMan" }.TakeWhile(n => n != killer))
		{
			InView(name);
			Until(() => Find(name).transform.position.x < corpse - 1.5f);
			corpse = Find(name).transform.position.x;
			Click(Find(name).transform.Find("Head").gameObject);
			Run("frames 10");
			Click(Find(name).transform.Find("Head").gameObject);
			Run("frames 10");
		}
		// The limit is raised to 3000 frames because the Witch, as killer, arrives after all three
		// walkers.
		Until(() => Player.IsDead(), 3000);
		// The finisher's target is sampled at the moment of death: the neck circle for the Witch
		// and the hand circle for the others. After 150 frames the killer's wrist must sit on it.
		Vector3 target = (killer == "Witch" ? Player.neckCircle : Player.handCircle).transform.position;
		Run("frames 150");
		Assert.Equal(deadType, Player.deadType);
		// One death leaves Lives at 2.
		Assert.Equal(2, GM.Lives);
		EnemyController enemy = Enemy<EnemyController>(killer);
		// The predicate must match exactly one wrist, the one tied to the killer.
		Transform wrist = Object.FindObjectsOfType<WristController>().Single(w => w.enemyController1 == enemy).transform;
		Assert.Equal(target.x, wrist.position.x, 1);
		Assert.Equal(target.y, wrist.position.y, 1);
		switch (killer)
		{
			case "SawMan":
				Assert.Equal(500, enemy.GetComponentInChildren<EnemyOldSawManSubscript1>().SawRenderer.sortingOrder);
				Assert.True(Count("Sound CutSound") >= 1);
				Assert.Equal(1, Count("Sound SawSound2"));
				break;
			case "OnePunchMan":
				Assert.True(Player.bloodEffect3.activeSelf && Player.bloodEffect4.activeSelf);
				Assert.Equal(20, enemy.GetComponentInChildren<EnemyOnePunchSubscript1>().HeartRenderer.sortingOrder);
				Assert.Equal(1, Count("Sound OnePunchMan"));
				break;
			case "VestMan":
				Assert.Same(enemy.transform.Find("LowerRightHandCircle"), Player.leftLowerHand.transform.parent);
				Assert.True(Player.bloodEffect1.activeSelf && Player.bloodEffect2.activeSelf);
				break;
			case "Witch":
				Assert.False(Player.headCollider.gameObject.activeSelf);
				break;
		}
	}

	[Fact]
	public void Job08_MonkFireballAndLightning()
	{
		StartLevel();
		// The true argument also clicks the boss before the monk is watched.
		WakeMonkAndBoss(true);
		EnemyMonkController1 monk = Enemy<EnemyMonkController1>("Monk");
		Vector3 p = monk.transform.position;
		Animator animator = monk.GetComponent<Animator>();
		// Within 200 frames attack turns nonzero and the monk has left its spot. The test treats
		// attack 3 as lightning and any other nonzero value as a fireball.
		Until(() => animator.GetInteger("attack") != 0, 200);
		Assert.NotEqual(p, monk.transform.position);
		bool fire = animator.GetInteger("attack") != 3;
		Until(() => Find(fire ? "FireBall(Clone)" : "Lightning(Clone)"), 120);
		Vector3 at = Find(fire ? "FireBall(Clone)" : "Lightning(Clone)").transform.position;
		// A fireball appears at y 1.2 or y -1.75 after rounding to two places. Lightning lands on
		// the player's x to one decimal.
		if (fire)
			Assert.Contains(System.Math.Round(at.y, 2), new[] { 1.2, -1.75 });
		else
			Assert.Equal(Player.transform.position.x, at.x, 1);
		// Shot dead, the monk falls
		Click(monk.transform.Find("Torso").gameObject);
		// One torso click takes healthPoint to 0 or below. Ten frames later a Rigidbody2D is on
		// the monk and its y has dropped.
		Assert.True(monk.healthPoint <= 0);
		float y = monk.transform.position.y;
		Run("frames 10");
		Assert.NotNull(monk.GetComponent<Rigidbody2D>());
		Assert.True(monk.transform.position.y < y);
		Until(() => Player.IsDead(), 600);
		Run("frames 150");
		// A fireball death sets deadType 6 and lightning sets 7. In the fireball case the ball
		// also ends on the player's x and the dragon sound plays once.
		Assert.Equal(fire ? 6 : 7, Player.deadType);
		Assert.Equal(2, GM.Lives);
		if (fire)
		{
			Assert.Equal(Player.transform.position.x, Find("FireBall(Clone)").transform.position.x, 1);
			Assert.Equal(1, Count("Sound DragonDeathSound"));
		}
		// Anew, the player well right of the monk: no spot near it lies in view, and the game goes on
		StartLevel();
		WakeMonkAndBoss(true);
		Player.transform.position = new Vector3(43, -0.5f, 0);
		// Run executes on a long-running task, so a frame loop that never returns fails after 10
		// seconds instead of stalling the run.
		Assert.True(Task.Factory.StartNew(() => Run("frames 150"), TaskCreationOptions.LongRunning).Wait(10000), "the game hangs");
	}

	/// <summary>Put past the walkers, the player walks into the boss's reach and stands: a knife kills him.</summary>
	protected void KnifeDeath()
	{
		// The player is placed at x 20, idles 150 frames, walks right for 60, then must die within
		// 100 frames.
		StartLevel();
		Player.transform.position = new Vector3(20, -0.5f, 0);
		Run("frames 150", "key RightArrow 60");
		Until(() => Player.IsDead(), 100);
	}

	[Fact]
	public void Job09_BossKnives()
	{
		// Woken, the boss throws its left knife; walking into the boss meanwhile does not kill
		StartLevel();
		Player.transform.position = new Vector3(20, -0.5f, 0);
		Run("frames 150");
		// He steps right one frame at a time until the Boss object exists, then waits for the left
		// knife to pass left of x 30.
		Until(() => Find("Boss"), 100, "key RightArrow 1");
		EnemyBossController boss = Enemy<EnemyBossController>("Boss");
		Until(() => boss.LeftKnife.transform.position.x < 30);
		Player.transform.position = new Vector3(34, -0.5f, 0);
		// Placed at 34, he steps right until his collider overlaps the boss's by more than half a
		// unit, while the knife is still unparented.
		Until(() => Player.GetCollider2D().bounds.max.x > boss.GetComponent<Collider2D>().bounds.min.x + 0.5f, 100, "key RightArrow 1");
		Assert.Null(boss.LeftKnife.transform.parent);
		Assert.False(Player.IsDead());
		// A shot knocks the boss back; each knife then comes back to its spot on him
		Click(boss.gameObject);
		// Sent back to x 20, he is out of the way while each knife returns.
		Player.transform.position = new Vector3(20, -0.5f, 0);
		Until(() => boss.LeftKnife.transform.parent == boss.transform, 200);
		// The left knife returns to local x -0.9 and the right one, after its own throw, to 0.9,
		// to three decimals.
		Assert.Equal(-0.9f, boss.LeftKnife.transform.localPosition.x, 3);
		Until(() => boss.RightKnife.transform.parent == null, 300);
		Until(() => boss.RightKnife.transform.parent == boss.transform, 300);
		Assert.Equal(0.9f, boss.RightKnife.transform.localPosition.x, 3);
		KnifeDeath();
		// KnifeDeath starts a new run, so the Boss reference is looked up again.
		boss = Enemy<EnemyBossController>("Boss");
		Assert.True(boss.IsAttacking);
		Assert.Null(boss.LeftKnife.transform.parent);
		// At death the boss is attacking with its left knife away, and deadType is still 0.
		// Fifty-two frames later it is 8.
		Assert.Equal(0, Player.deadType);
		Run("frames 52");
		Assert.Equal(8, Player.deadType);
		// Every body part's collider is solid, not a trigger, and the count of blood objects
		// equals the count of body parts.
		Assert.All(Player.listBodyParts, p => Assert.False(p.GetComponent<Collider2D>().isTrigger));
		Assert.Equal(Player.listBodyParts.Count, Object.FindObjectsOfType<SpriteMaskExample07DestroyBlood>().Length);
		Until(() => boss.LeftKnife.transform.parent == boss.transform, 200);
		Run("frames 30");
		// Thirty frames after the left knife is back on the boss, the boss is no longer attacking.
		Assert.False(boss.IsAttacking);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Job10_DeathAndLives(bool click)
	{
		StartLevel();
		WakeWalkers();
		// The fade overlay is the SmallRectangle clone, and waiting for it also waits out the
		// walkers' kill.
		Until(() => Find("SmallRectangle(Clone)"));
		Assert.Equal(2, GM.Lives);
		SpriteRenderer fade = Find("SmallRectangle(Clone)").GetComponent<SpriteRenderer>();
		Camera cam = Camera.main;
		Assert.Equal(cam.transform.position.x, fade.transform.position.x, 2);
		// The overlay is centred on the camera in x and covers the view exactly: width
		// 2·size·aspect and height 2·size. For example, size 5 and aspect 16/9 give 17.78 by 10.
		Assert.Equal(2 * cam.orthographicSize * cam.aspect, fade.bounds.size.x, 2);
		Assert.Equal(2 * cam.orthographicSize, fade.bounds.size.y, 2);
		Run("frames 150");
		// After 150 frames the alpha is between 0.2 and 0.6 and the replay button is still hidden.
		Assert.InRange(fade.color.a, 0.2f, 0.6f);
		Assert.False(GM.ReplayButton.activeSelf);
		if (click)
			Run("mouse 640 360 1");
		else
		{
			// Without a click the button is still hidden 140 frames later. Fifteen frames after
			// that the alpha is 0.8 and the button shows. With a click it shows right after the
			// click.
			Run("frames 140");
			Assert.False(GM.ReplayButton.activeSelf);
			Run("frames 15");
			Assert.Equal(0.8f, fade.color.a, 2);
		}
		Assert.True(GM.ReplayButton.activeSelf);
	}

	[Fact]
	public void Job11_ReplayAndNextLevel()
	{
		StartLevel();
		WakeWalkers();
		Until(() => Player.IsDead());
		PlayerController dead = Player;
		// After RestartDelayNoEffect the select sound plays once. At 45 frames the old player is
		// still current, and 10 frames later a new one has replaced it, alive, with the MP5 picked
		// up before death still current and listed.
		Run("send GameManager RestartDelayNoEffect", "frames 45");
		Assert.Equal(1, Count("Sound SelectSound"));
		Assert.Same(dead, Player);
		Run("frames 10");
		Assert.NotSame(dead, Player);
		Assert.False(Player.IsDead());
		Assert.Equal(PlayerController.GUN_MP5, Player.currentGunType);
		Assert.Contains(PlayerController.GUN_MP5, Player.listGuns);
		// The level end loads the next level, guns kept
		Player.transform.position = new Vector3(43, -0.5f, 0);
		// The two extra frames let the load of level 2 land.
		Run("key RightArrow 40", "frames 2");
		Assert.Equal("InGame-Scene2", SceneManager.GetActiveScene().name);
		Assert.Contains(PlayerController.GUN_MP5, Player.listGuns);
		Run("key RightArrow 10");
		dead = Player;
		// Restart reloads the same scene with a new player.
		Run("send GameManager Restart", "frames 2");
		Assert.Equal("InGame-Scene2", SceneManager.GetActiveScene().name);
		Assert.NotSame(dead, Player);
		// restart: away for 0.5 s, then back at the start
		Run("key RightArrow 30", "frames 60", "send PlayerParent(Clone) restart", "frames 20");
		// Twenty frames after the restart message he is inactive, and 10 more frames bring him
		// back at StartPosition's x.
		Assert.False(Player.gameObject.activeSelf);
		Run("frames 10");
		Assert.True(Player.gameObject.activeSelf);
		Assert.Equal(Find("StartPosition").transform.position.x, Player.transform.position.x, 1);
	}

	[Fact]
	public void Job12_Camera()
	{
		StartLevel();
		Transform cam = Camera.main.transform;
		Run("key RightArrow 150", "frames 250");
		// After a long walk right and 250 frames to settle, the camera rests 3 units right of the
		// player.
		Assert.Equal(Player.transform.position.x + 3, cam.position.x, 1);
		MyCameraController controller = cam.GetComponent<MyCameraController>();
		// The new minimum is the player's x plus 7 (the camera's offset of 3 plus 4). Fifty frames
		// later the camera is between 4 and 6 units right of the player.
		controller.setMinXAndY(new Vector2(cam.position.x + 4, 0));
		Run("frames 50");
		Assert.InRange(cam.position.x, Player.transform.position.x + 4, Player.transform.position.x + 6);
		Run("frames 51", "key LeftArrow 30", "frames 30");
		// After 51 more frames and a 30-frame walk left with 30 frames to settle, the camera ends
		// 7 units right of the player.
		Assert.Equal(Player.transform.position.x + 7, cam.position.x, 1);
	}

	[Fact]
	public void Job13_EnemySpawning()
	{
		StartLevel();
		GameObject[] walkers = Find("SpawnEnemyTrigger").GetComponent<SpawnEnemyTrigger>().enemies;
		// The trigger's enemies start inactive, and after WakeWalkers every one is active.
		Assert.DoesNotContain(walkers, e => e.activeSelf);
		WakeWalkers();
		Assert.All(walkers, e => Assert.True(e.activeSelf));
		GM.SpawnEnemy(walkers[3]);
		Transform copy = Find("Witch(Clone)").transform;
		// A spawned copy of the fourth enemy, found as "Witch(Clone)", appears at the x of the
		// view's right edge (viewport x 1) and at y -0.4.
		Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0)).x, copy.position.x, 1);
		Assert.Equal(-0.4f, copy.position.y, 2);
	}

	[Theory]
	[InlineData("IPhonePlayer", "iOS", "Red Blood")]
	[InlineData("Android", "Android", "Green Avocado")]
	public void Job14_MainMenu(string platform, string style, string subtitle)
	{
		Start(platform);
		Assert.True(Find("BackgroundImage" + style) && Find("Snow" + style) && Find("Like" + style));
		// Only the current platform's style exists: exactly one of the two backgrounds is found.
		Assert.Single(new[] { "BackgroundImageiOS", "BackgroundImageAndroid" }, n => Find(n));
		Assert.Equal(subtitle, Find("SubTitle").GetComponent<Text>().text);
		Run("send Menu MenuOptions", "frames 45");
		// Forty-five frames after MenuOptions, Group2 is not found. By 55 frames Group1 is gone
		// too.
		Assert.Null(Find("Group2"));
		Run("frames 10");
		Assert.Null(Find("Group1"));
		// Each pair is a dropdown index and the quality level it must set: 1 gives 3, 2 gives 5,
		// and 0 gives 0.
		foreach (int[] q in new[] { new[] { 1, 3 }, new[] { 2, 5 }, new[] { 0, 0 } })
		{
			Run("dropdown GraphicsDropdown " + q[0]);
			Assert.Equal(q[1], QualitySettings.GetQualityLevel());
		}
		Run("send Menu MenuGoBack", "frames 55");
		// Fifty-five frames after MenuGoBack, Group1 is back and Group2 is gone.
		Assert.NotNull(Find("Group1"));
		Assert.Null(Find("Group2"));
		Run("send Menu LikeFacebookPage");
		Assert.Equal(1, Count("OpenURL https://www.facebook.com/samplestudio/"));
		Run("send Menu PlayMoreGames", "frames 55", "send Menu Exit", "frames 55");
		Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/developer?id=SampleStudio"));
		Assert.Equal(1, Count("Application.Quit"));
		Run("send Menu InstantAction", "send Menu InstantAction");
		Assert.Equal(5, Count("Sound MenuSelectSound"));
		// InstantAction is sent twice, yet one frame later level 1 is the active scene.
		Run("frames 1");
		Assert.Equal("InGame-Scene1", SceneManager.GetActiveScene().name);
	}

	[Theory]
	[InlineData("LoadScene1", "InGame-Scene1")]
	[InlineData("LoadScene2", "InGame-Scene2")]
	[InlineData("LoadScene3", "InGame-Scene3")]
	public void Job14_LevelButtons(string button, string scene)
	{
		Start();
		// Each LoadScene button loads its level within two frames, and a player exists there.
		Run("send Menu " + button, "frames 2");
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
		Assert.NotNull(Player);
	}

	[Fact]
	public void Job15_SoundAndMusic()
	{
		Start();
		// The prefs file is kept so the second Start reads back the flags the toggles saved.
		string prefs = PlayerPrefs.path;
		AudioSource music = Find("BackgroundMusic").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Run("send Menu MenuOptions", "frames 55");
		Assert.True(Find("SoundToggle").GetComponent<Toggle>().isOn);
		Run("toggle SoundToggle", "toggle MusicToggle");
		// With both toggles off the music stops, and every AudioSource under each SoundController
		// is muted.
		Assert.False(music.isPlaying);
		Assert.All(Object.FindObjectsOfType<SoundController>().SelectMany(s => s.GetComponentsInChildren<AudioSource>()), a => Assert.True(a.mute));
		// A fresh start on the same file shows both toggles off and the music stopped.
		Start(prefs: prefs);
		Run("send Menu MenuOptions", "frames 55");
		Assert.False(Find("SoundToggle").GetComponent<Toggle>().isOn);
		Assert.False(Find("MusicToggle").GetComponent<Toggle>().isOn);
		Assert.False(Find("BackgroundMusic").GetComponent<AudioSource>().isPlaying);
		// A level's sounds are muted too
		Run("key Alpha1 1", "frames 10", "mouse 900 500 1");
		// Muted sounds are logged with " (muted)" appended. The MP5 sound is an instantiated clone
		// that no longer exists 50 frames later.
		Assert.Equal(1, Count("Sound DeagleSound (muted)"));
		Run("key RightArrow 80", "mouse 900 500 1");
		Assert.Equal(1, Count("Sound Mp5Sound(Clone) (muted)"));
		Run("frames 50");
		Assert.Null(Find("Mp5Sound(Clone)"));
	}

	[Fact]
	public void Job16_DebugOverlay()
	{
		// With gui set to true, the labels drawn each frame are collected in GUI.labels.
		Start(gui: true);
		Run("key Alpha1 1", "frames 10");
		// The overlay shows the frame time with fps, the input flags and the touch count.
		Assert.Contains(GUI.labels, l => l.EndsWith(" fps)") && l.Contains(" ms ("));
		Assert.Contains(GUI.labels, l => l.StartsWith("leftdown: False, rightdown: False, isShooting"));
		Assert.Contains(GUI.labels, l => l.StartsWith("touchCount: 0"));
		Run("send GameManager Test");
		Assert.Equal(1, Count("Test test test"));
		// Turning ShowGui off leaves GUI.labels empty after the next frame.
		GM.ShowGui = false;
		Run("frames 1");
		Assert.Empty(GUI.labels);
	}

	[Fact]
	public void Job17_Effects()
	{
		Start();
		MenuGraphicsController menu = Object.FindObjectsOfType<MenuGraphicsController>()[0];
		Transform android = menu.SnowAndroid.transform, ios = menu.SnowiOS.transform;
		Run("frames 50");
		// The expected values use Time.time minus one deltaTime, where a = 0.2·sin t. For example,
		// at t = π/2, a = 0.2, giving the Android snow a scale of 0.8 by 1.2 and the iOS snow a y
		// of 1.
		float t = Time.time - Time.deltaTime, a = 0.2f * Mathf.Sin(t);
		// The Android snow is turned 10 degrees and squashed to 1 − a by 1 + a. The iOS snow is
		// turned −10 degrees and moved to y = sin t.
		Assert.Equal(10, android.localEulerAngles.z, 0);
		Assert.Equal(-10, ios.localEulerAngles.z, 0);
		Assert.Equal(1 - a, android.localScale.x, 3);
		Assert.Equal(1 + a, android.localScale.y, 3);
		Assert.Equal(Mathf.Sin(t), ios.localPosition.y, 3);
		KnifeDeath();
		Run("frames 50");
		// The blood sampled 50 frames after KnifeDeath has alpha about 0.5 after 75 more frames,
		// and 80 frames later no blood object remains.
		SpriteRenderer blood = Object.FindObjectsOfType<SpriteMaskExample07DestroyBlood>()[0].sr;
		Run("frames 75");
		Assert.Equal(0.5f, blood.color.a, 1);
		Run("frames 80");
		Assert.Empty(Object.FindObjectsOfType<SpriteMaskExample07DestroyBlood>());
	}
}
