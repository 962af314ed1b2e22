using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scenes as a new run of the program does: its own saved settings, the game's statics as at launch.
static class Game
{
	public static StringWriter log;

	static Game() { Scenes.Register(); }

	public static void Start(string scene, params string[] prefs)
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, prefs.Select(p => p.Replace('=', '\t')));
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
		Console.SetOut(log = new StringWriter());
		JalleraAndIOSWrapper.instance = new JalleraAndIOSWrapper();
		MainMenu.gun_no = 1;
		MainMenu.level_no = 0;
		game_gui.next_pressed = false;
		Time.timeScale = 1;
		Host.quit = false;
		Host.Load(scene);
		Host.Frame();
	}

	// A level as picked on the map.
	public static void Play(int level, params string[] prefs)
	{
		Start(level.ToString(), prefs);
		MainMenu.level_no = level;
	}

	public static GameObject Find(string name) { return Host.Objects.First(o => o.name == name); }
	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	public static Vector3 At(string name) { return Find(name).transform.position; }
	public static bool Shows(string drawn) { return Host.screen.Contains(drawn); }
	public static int Count(string drawn) { return Host.screen.Count(s => s == drawn); }

	// Stops a wolf's walk, leaves it a few frames at that place and kills it there.
	public static void KillAt(string name, float x, float z)
	{
		Get<wolf_walking_target>(name).enabled = false;
		Find(name).transform.position = new Vector3(x, 0, z);
		Host.Frames(5);
		Get<wolf_dead>(name).dead();
	}

	public static bool Lost() { return Shows("texture level_fail_tex"); }
}
