// The start: plays Unity's part on the stand-in. It loads the scenes (Scenes.cs), runs frames,
// feeds input, plays the animation clips' events the game needs and prints a status line.
//   dotnet run --project example -- [--platform NAME] [--gui] [FILE]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Play
{
	// The kill clips' events, by enemy: its subscript's triggers (the subscript sits on child "Rig")
	static readonly Dictionary<Type, string[]> killEvents = new Dictionary<Type, string[]>
	{
		{ typeof(EnemyOldSawManController1), new[] { "TriggerChangeRenderOrder", "TriggerPlaySawSound2", "TriggerPlayCutSound" } },
		{ typeof(EnemyOnePunchManController1), new[] { "TriggerChangeOrderLayer", "TriggerChangeHandOrderLayer", "TriggerChangeBloodEffect" } },
		{ typeof(EnemyVestManController1), new[] { "TriggerGraspPlayerHand" } },
	};
	static HashSet<EnemyController> killed = new HashSet<EnemyController>();
	static Dictionary<EnemyController, float> timers = new Dictionary<EnemyController, float>();

	static void Main(string[] args)
	{
		string platform = "LinuxPlayer", file = null;
		bool gui = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--platform") platform = args[++i];
			else if (args[i] == "--gui") gui = true;
			else file = args[i];
		}
		Start(platform, gui);
		Console.WriteLine(Status());
		TextReader input = file == null ? Console.In : new StreamReader(file);
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Console.WriteLine(Run(line));
		}
	}

	/// <summary>A fresh start: clears the engine and the game's singletons, then loads "Menu".</summary>
	public static void Start(string platform, bool gui)
	{
		Host.Reset();
		GameManager.instance = null;
		BackgroundMusicController.instance = null;
		AdsController.instance = null;
		InstructionFirstTime.instance = null;
		MyDontDestroyOnLoad.ListDontDestroyOnLoads.Clear();
		killed.Clear();
		timers.Clear();
		UnityEngine.Random.InitState(0);
		Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
		Input.mousePosition = new Vector3(640, 360, 0);
		SceneManager.sceneLoaded += Scenes.Build;
		SceneManager.LoadScene("Menu");
		Host.Frame();
		GameManager.instance.ShowGui = gui;
	}

	/// <summary>Runs one command line and returns the status line (or an error line).</summary>
	public static string Run(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
				case "frames":
					Frames(int.Parse(w[1]));
					break;
				case "key":
					KeyCode[] keys = w[1].Split('+').Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k)).ToArray();
					Input.heldKeys.UnionWith(keys);
					Frames(int.Parse(w[2]));
					Input.heldKeys.ExceptWith(keys);
					break;
				case "mouse":
					Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
					Input.mouseHeld = true;
					Frames(int.Parse(w[3]));
					Input.mouseHeld = false;
					break;
				case "touch":
					Vector2 p = new Vector2(F(w[1]), F(w[2]));
					// The event system: the touch presses the on-screen button under it, and lifting
					// the finger releases it (its PointerUp entry: GameManager.OnXButtonUp)
					PointerDownTrigger button = UnityEngine.Object.FindObjectsOfType<PointerDownTrigger>().FirstOrDefault(t => PlayerController.isPointerOver((RectTransform)t.transform, p));
					for (int i = 0; i < int.Parse(w[3]); i++)
					{
						Input.touches = new[] { new Touch { position = p, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary } };
						if (i == 0 && button) button.OnPointerDown(new PointerEventData { position = p });
						Frames(1);
					}
					Input.touches = new Touch[0];
					if (button) GameManager.instance.gameObject.SendMessage("On" + button.name + "Up");
					break;
				case "send":
					GameObject go = Find(w[1]);
					if (w.Length > 3) go.SendMessage(w[2], int.Parse(w[3]));
					else go.SendMessage(w[2]);
					break;
				case "toggle":
					Toggle toggle = Find(w[1]).GetComponent<Toggle>();
					toggle.isOn = !toggle.isOn;
					toggle.onValueChanged.Invoke(toggle.isOn);
					break;
				case "dropdown":
					Dropdown dd = Find(w[1]).GetComponent<Dropdown>();
					dd.value = int.Parse(w[2]);
					dd.onValueChanged.Invoke(dd.value);
					break;
				default:
					return "error: unknown command: " + line;
			}
		}
		catch (Exception e)
		{
			return "error: " + line + ": " + e.Message;
		}
		return Status();
	}

	/// <summary>Scene, Score, Lives (Replay/Game over when shown), camera x, player, each active enemy, and the GUI labels with ShowGui.</summary>
	public static string Status()
	{
		string s = SceneManager.GetActiveScene().name;
		GameManager gm = GameManager.instance;
		if (!gm) return s;
		s += " | Score " + gm.Score + " Lives " + gm.Lives + (gm.ReplayButton.activeSelf ? " Replay shown" : "") + (gm.GameOver.activeSelf ? " Game over" : "");
		if (Camera.main) s += " | camera x " + N(Camera.main.transform.position.x);
		PlayerController pc = gm.PlayerController;
		if (pc) s += " | player " + (Vector2)pc.transform.position + " gun " + pc.currentGunType + " guns [" + string.Join(",", pc.listGuns) + "] " + (pc.IsDead() ? "dead" : "alive");
		foreach (EnemyController e in UnityEngine.Object.FindObjectsOfType<EnemyController>())
			s += " | " + e.name + " x " + N(e.transform.position.x) + " hp " + N(e.healthPoint);
		if (gm.ShowGui)
			foreach (string label in GUI.labels) s += " | gui: " + label;
		return s;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Host.Frame();
			Clips();
		}
	}

	// The animation clips' part: kill events once an enemy's kill clip plays, the boss's idle
	// state once its knives are back, the end of the monk's attack clip.
	static void Clips()
	{
		foreach (EnemyController e in UnityEngine.Object.FindObjectsOfType<EnemyController>())
		{
			Animator a = e.GetComponentInChildren<Animator>();
			if ((a.GetInteger("phase") == 2 || a.GetBool("killPlayer")) && killed.Add(e))
			{
				Transform rig = e.transform.Find("Rig");
				GameObject target = rig ? rig.gameObject : e.gameObject;
				string[] events;
				if (killEvents.TryGetValue(e.GetType(), out events))
					foreach (string m in events) target.SendMessage(m);
				target.SendMessage("TriggerPlayDeadType");
				e.gameObject.SendMessage("EndKillingAction");
			}
			EnemyBossController boss = e as EnemyBossController;
			bool waiting = boss ? boss.IsAttacking && boss.LeftKnife.GetComponentInParent<EnemyBossController>() == boss && boss.RightKnife.GetComponentInParent<EnemyBossController>() == boss
				: e is EnemyMonkController1 && a.GetInteger("attack") != 0;
			float t;
			timers.TryGetValue(e, out t);
			timers[e] = t = waiting ? t + Time.deltaTime : 0;
			if (boss && t >= 0.5f)
			{
				timers[e] = 0;
				new TestAnimationStateEvent().OnStateEnter(a, new AnimatorStateInfo(), 0);
			}
			else if (!boss && t >= 1f)
			{
				timers[e] = 0;
				e.gameObject.SendMessage("resetAttack");
			}
		}
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (!go) throw new Exception("no active object named " + name);
		return go;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static string N(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
}
