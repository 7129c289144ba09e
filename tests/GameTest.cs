// Drives the start (example/) as a player does: Play.Start, then Play.Run commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();
	protected static GameManager GM { get { return GameManager.instance; } }
	protected static PlayerController Player { get { return GM.PlayerController; } }
	protected string Log { get { return log.ToString(); } }

	/// <summary>A fresh start; saved flags come from the given file (a new, empty one by default).</summary>
	protected void Start(string platform = "LinuxPlayer", bool gui = false, string prefs = null)
	{
		PlayerPrefs.path = prefs ?? Path.GetTempFileName();
		Console.SetOut(log);
		Play.Start(platform, gui);
		Run("frames 1");
	}

	/// <summary>Key 1 on the menu loads level 1.</summary>
	protected void StartLevel(string platform = "LinuxPlayer")
	{
		Start(platform);
		Run("key Alpha1 1", "frames 10");
	}

	/// <summary>Runs the commands; none may fail, and no script may have logged an error.</summary>
	protected string Run(params string[] lines)
	{
		string status = null;
		foreach (string line in lines)
		{
			status = Play.Run(line);
			Assert.False(status.StartsWith("error"), status);
		}
		Assert.DoesNotContain("Error:", Log);
		return status;
	}

	/// <summary>Runs the command (one frame by default) until the condition holds, at most max times.</summary>
	protected void Until(Func<bool> condition, int max = 1500, string command = "frames 1")
	{
		for (int i = 0; !condition(); i++)
		{
			Assert.True(i < max, "condition not reached");
			Run(command);
		}
	}

	/// <summary>
	/// Clicks (holds the button for n frames, or touches) where the world point shows on screen,
	/// then runs the frame in which the shot meets what it hit (or the given command).
	/// </summary>
	protected void Click(Vector3 world, int frames = 1, string input = "mouse", string then = "frames 1")
	{
		Camera cam = Camera.main;
		Vector3 c = cam.transform.position;
		float x = ((world.x - c.x) / (2 * cam.orthographicSize * cam.aspect) + 0.5f) * Screen.width;
		float y = ((world.y - c.y) / (2 * cam.orthographicSize) + 0.5f) * Screen.height;
		Run(FormattableString.Invariant($"{input} {x:0.##} {y:0.##} {frames}"), then);
	}

	protected void Click(GameObject target) { Click(target.transform.position); }

	protected int Count(string text) { return Log.Split('\n').Count(l => l.Trim() == text); }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static T Enemy<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	/// <summary>Walks right (over the MP5) into the first spawn trigger: the four walkers wake.</summary>
	protected void WakeWalkers()
	{
		Until(() => Find("SawMan"), 50, "key RightArrow 5");
	}

	/// <summary>Waits until the enemy is well inside the view.</summary>
	protected void InView(string name)
	{
		Until(() => Find(name).transform.position.x < Camera.main.transform.position.x + 7);
	}

	/// <summary>
	/// Picks up the shotgun, then puts the player past the second spawn trigger (skipping the walk
	/// and the walkers); once the camera has caught up (the monk roams within its view) he walks
	/// back left into it: the monk and the boss wake, and the boss's first knife flies to where he
	/// was.
	/// </summary>
	protected void WakeMonkAndBoss(bool killBoss)
	{
		Run("key LeftArrow 40");
		Assert.Equal(PlayerController.GUN_SHOTGUN, Player.currentGunType);
		Player.transform.position = new Vector3(26.5f, -0.5f, 0);
		Run("frames 150", "key LeftArrow 40");
		Assert.NotNull(Find("Monk"));
		if (killBoss)
		{
			Click(Find("Boss"));
			Run("key LeftArrow 10");
		}
	}
}
