// The rules and branches the jobs rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the running game through scripted input and checks the rules that combat, lives, camera,
/// menu, tutorial and saved settings depend on. Each test starts a scene, then passes string
/// commands to Run: keys held for a number of frames, messages sent to a named object, frame waits
/// and touches. It then reads the results from Player, the game manager GM and objects found by
/// name. Shots and menu presses are counted with Count on a sound or call name, so each expected
/// count is one per shot or press.
/// </summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Each row gives a gun index, an enemy, a body part, the enemy's health after one click and
	/// the score after it. The shotgun row ending at -155 shows that health is not clamped at zero.
	/// </summary>
	[Theory]
	[InlineData(0, "SawMan", "Head", 40, 100)]
	[InlineData(0, "SawMan", "Legs", 70, 10)]
	[InlineData(0, "SawMan", "Torso", 70, 10, 0.45f)]
	[InlineData(2, "SawMan", "Legs", -70, 10)]
	[InlineData(0, "Monk", "Legs", 70, 10)]
	[InlineData(2, "Monk", "Legs", -155, 10)]
	public void DamageAndPointsByGunAndPart(int gun, string enemy, string part, float health, int points, float above = 0)
	{
		StartLevel();
		if (enemy == "Monk")
			WakeMonkAndBoss(false);
		else
		{
			// Holding left for 40 frames is how gun 2 is reached here, as FireRateByGunAndHold
			// confirms with its currentGunType check.
			if (gun == 2) Run("key LeftArrow 40");
			WakeWalkers();
			InView(enemy);
		}
		// The number key is the gun index plus one, so gun 2 presses Alpha3.
		Run("key Alpha" + (gun + 1) + " 1");
		EnemyController e = Enemy<EnemyController>(enemy);
		// The masked torso's BloodBox covers its middle: a shot above it hits the torso alone
		Click(e.transform.Find(part).position + new Vector3(0, above, 0));
		Assert.Equal(health, e.healthPoint);
		Assert.Equal(points, GM.Score);
	}

	/// <summary>
	/// Holding the pistol for 30 frames fires once, while ten clicks one frame apart fire 5 times.
	/// Holding the Mp5 fires 6 times, and ten shotgun clicks fire twice.
	/// </summary>
	[Theory]
	[InlineData(0, true, 1)]
	[InlineData(0, false, 5)]
	[InlineData(1, true, 6)]
	[InlineData(2, false, 2)]
	public void FireRateByGunAndHold(int gun, bool hold, int shots)
	{
		StartLevel();
		if (gun == 1) Run("key RightArrow 50");
		if (gun == 2) Run("key LeftArrow 40");
		Run("frames 30");
		Assert.Equal(gun, Player.currentGunType);
		Vector3 target = Player.transform.position + new Vector3(3, 3, 0);
		if (hold)
			Click(target, 30);
		else
			for (int i = 0; i < 10; i++)
			{
				Click(target);
				Run("frames 1");
			}
		// These are indexed by gun type. The Mp5 sound carries "(Clone)", so it is matched under
		// that instantiated name.
		string[] sounds = { "Sound DeagleSound", "Sound Mp5Sound(Clone)", "Sound ShotgunSound" };
		Assert.Equal(shots, Count(sounds[gun]));
	}

	/// <summary>
	/// The bolt is placed 1.6 units to the player's right, and the player then walks into it. With
	/// no wait the death type is 7, but after 30 frames it stays 0.
	/// </summary>
	[Theory]
	[InlineData(0, 7)]
	[InlineData(30, 0)]
	public void LightningKillsOnlyInItsFirstHalfSecond(int framesBefore, int deadType)
	{
		StartLevel();
		GameObject monk = Find("SpawnEnemyTrigger2").GetComponent<SpawnEnemyTrigger>().enemies[0];
		GameObject bolt = Object.Instantiate(monk.GetComponent<EnemyMonkController1>().lightningPrefab, Player.transform.position + new Vector3(1.6f, 1, 0), Quaternion.identity);
		Run("frames " + framesBefore, "key RightArrow 30");
		// This proves the player overlapped the bolt, so a 0 result comes from timing and not from
		// a miss.
		Assert.True(Player.GetCollider2D().bounds.max.x > bolt.GetComponent<Collider2D>().bounds.min.x);
		Assert.Equal(deadType, Player.deadType);
	}

	[Fact]
	public void SwitchGunIgnoresGunsNotOwned()
	{
		StartLevel();
		// At level start only the pistol is owned, so both messages and both keys for guns 1 and 2
		// must leave the pistol active.
		Run("send GameManager SwitchGun 1", "send GameManager SwitchGun 2", "key Alpha2 1", "key Alpha3 1");
		Assert.Equal(PlayerController.GUN_PISTOL, Player.currentGunType);
		Assert.True(Player.gunPistol.activeSelf);
		Assert.False(Player.gunMp5.activeSelf || Player.gunShotGun.activeSelf);
	}

	[Fact]
	public void LivesThenGameOverAndReset()
	{
		StartLevel();
		// Lives run 2, 1, 0: each pass a walker kills the player, and the count is already lowered
		// when SmallRectangle appears.
		for (int lives = 2; lives >= 0; lives--)
		{
			WakeWalkers();
			Until(() => Find("SmallRectangle(Clone)"), 2000);
			Assert.Equal(lives, GM.Lives);
			// More deaths reported (a burning fireball, a knife): still one restart
			Player.PlayerPlayDeadType(6);
			Player.PlayerPlayDeadType(8);
			Run("frames 1");
			Assert.Equal(lives, GM.Lives);
			Assert.Single(Object.FindObjectsOfType<SpriteRenderer>(), r => r.name.StartsWith("SmallRectangle"));
			// The restart message plus 60 frames brings back a live player for the next pass.
			Run("send GameManager RestartDelayNoEffect", "frames 60");
		}
		// With no lives left, a head shot still scores 100, but the next death shows game over
		// with the red rectangle.
		WakeWalkers();
		InView("SawMan");
		Click(Find("SawMan").transform.Find("Head").gameObject);
		Assert.Equal(100, GM.Score);
		Until(() => Player.IsDead(), 2000);
		Run("frames 50");
		Assert.True(GM.GameOver.activeSelf);
		Assert.NotNull(Find("SmallRectangleRed(Clone)"));
		Assert.Null(Find("SmallRectangle(Clone)"));
		PlayerController last = Player;
		// After 300 frames a new player exists and score, lives, owned guns and the Mp5 icon are
		// reset.
		Run("frames 300");
		Assert.NotSame(last, Player);
		Assert.Equal("InGame-Scene1", SceneManager.GetActiveScene().name);
		Assert.False(GM.GameOver.activeSelf);
		Assert.Equal(3, GM.Lives);
		Assert.Equal(0, GM.Score);
		Assert.Equal("Score: 0", GM.ScoreText.text);
		Assert.Equal(new[] { 0 }, Player.listGuns);
		Assert.Equal(0, GM.GunMp5Icon.GetComponent<Image>().color.a);
	}

	/// <summary>
	/// The enemy is destroyed about 5.3 s after death. Each hit after death adds 1 point and 0.4 s,
	/// so two hits give score 12 at about 6.1 s.
	/// </summary>
	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	public void DestroyCountdownAndHitsAfterDeath(int hitsAfterDeath)
	{
		StartLevel();
		Run("key LeftArrow 40");
		WakeWalkers();
		Run("key Alpha3 1");
		InView("SawMan");
		EnemyController saw = Enemy<EnemyController>("SawMan");
		GameObject legs = saw.transform.Find("Legs").gameObject;
		Click(legs);
		float died = Time.time;
		Assert.True(saw.healthPoint <= 0);
		for (int i = 0; i < hitsAfterDeath; i++)
		{
			// The 25-frame gap keeps each hit a separate shotgun shot.
			Run("frames 25");
			Click(legs);
		}
		Assert.Equal(10 + hitsAfterDeath, GM.Score);
		Until(() => Count("Sound EnemyDestroySound") == 1, 400);
		Assert.Equal(5.3f + 0.4f * hitsAfterDeath, Time.time - died, 1);
	}

	[Fact]
	public void CameraClampedBetweenBeginAndEnd()
	{
		StartLevel();
		Camera cam = Camera.main;
		// This is the camera's half width in world units, which sets how far its centre stays from
		// each boundary.
		float half = cam.orthographicSize * cam.aspect;
		Run("frames 50");
		Assert.Equal(Find("BeginScene").GetComponent<Collider2D>().bounds.max.x + half, cam.transform.position.x, 2);
		// Moving the player far right makes the camera follow until it stops at EndScene.
		Player.transform.position = new Vector3(76, -0.5f, 0);
		Run("frames 400");
		Assert.Equal(Find("EndScene").GetComponent<Collider2D>().bounds.min.x - half, cam.transform.position.x, 2);
	}

	[Fact]
	public void MenuPressesBlockedUntilTheDelayedActionRuns()
	{
		Start();
		// During the 55-frame delay after the first MenuOptions, every other press is ignored.
		// Only one select sound plays and Group2 opens.
		Run("send Menu MenuOptions", "send Menu MenuOptions", "send Menu Exit", "send Menu PlayMoreGames", "send Menu InstantAction", "frames 55");
		Assert.Equal(1, Count("Sound MenuSelectSound"));
		Assert.NotNull(Find("Group2"));
		Run("send Menu MenuGoBack", "send Menu MenuGoBack", "frames 55");
		Assert.Equal(2, Count("Sound MenuSelectSound"));
		Assert.NotNull(Find("Group1"));
		// Exit quits through Application.Quit once, without opening a URL or changing the scene.
		Run("send Menu Exit", "frames 55");
		Assert.Equal(1, Count("Application.Quit"));
		Assert.DoesNotContain("OpenURL", Log);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TutorialOnlyInOrderAndNotAfterItEnded()
	{
		StartLevel("Android");
		GameObject[] hints = Find("InstructionFirstTime").GetComponent<InstructionFirstTime>().StepHints;
		Run("touch 210 70 5", "touch 210 210 1", "frames 60");
		Assert.Equal(new[] { true, false, false }, hints.Select(h => h.activeSelf));
		Run("touch 350 140 10", "touch 70 140 10", "frames 60");
		Assert.Equal(new[] { false, true, false }, hints.Select(h => h.activeSelf));
		// Repeating the first step after the second does not move the hints back.
		Run("touch 210 70 5", "frames 60");
		Assert.Equal(new[] { false, true, false }, hints.Select(h => h.activeSelf));
		// Replay ends it, and it stays ended
		Run("send GameManager RestartDelayNoEffect", "frames 60");
		Assert.Null(InstructionFirstTime.instance);
		Assert.Null(Find("WalkHint"));
		// Starting again with the saved prefs file shows that the ended tutorial does not return.
		Start("Android", prefs: PlayerPrefs.path);
		Run("key Alpha1 1", "frames 10");
		Assert.Null(InstructionFirstTime.instance);
		Assert.Null(Find("WalkHint"));
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	public void SavedSoundAndMusicFlags(bool sound, bool music)
	{
		Start();
		PlayerPrefs.SetInt("enableSound", sound ? 1 : 0);
		PlayerPrefs.SetInt("enableMusic", music ? 1 : 0);
		// The second Start loads the flags saved by the first from PlayerPrefs.path.
		Start(prefs: PlayerPrefs.path);
		Assert.Equal(music, Find("BackgroundMusic").GetComponent<AudioSource>().isPlaying);
		// Every AudioSource under any SoundController is muted exactly when sound is off.
		Assert.All(Object.FindObjectsOfType<SoundController>().SelectMany(s => s.GetComponentsInChildren<AudioSource>()), a => Assert.Equal(!sound, a.mute));
		Run("send Menu MenuOptions", "frames 55");
		Assert.Equal(sound, Find("SoundToggle").GetComponent<Toggle>().isOn);
		Assert.Equal(music, Find("MusicToggle").GetComponent<Toggle>().isOn);
	}
}
