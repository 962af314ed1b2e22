// The start: does the engine's part on the stand-in in stubs/. It registers the scenes, loads main_menu and turns
// typed commands, one a line, into frames and input until the input ends or the game quits.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	const string usage = "Commands: frames N | tap STYLE [N] | shoot NAME | tapat X Y | drag DX | key Escape | screen | objects";

	static void Main()
	{
		Scenes.Register();
		Host.Load("main_menu");
		string line;
		// Host.quit is checked before each read, so once Application.Quit sets it no further line
		// is read; end of input (null) also stops the loop.
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			// A blank line splits to no words, so Run sees null and does nothing.
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Missing words (IndexOutOfRangeException), numbers that don't parse (FormatException)
			// and unknown key names from Enum.Parse (ArgumentException) print the usage and the
			// loop goes on; other exceptions are not caught.
			try
			{
				Run(words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine(usage);
			}
		}
	}

	static void Run(string[] words)
	{
		switch (words.FirstOrDefault())
		{
			case null: break;
			case "frames": Host.Frames(int.Parse(words[1])); break;
			case "tap":
				if (!Host.Press(words[1], words.Length > 2 ? int.Parse(words[2]) : 1))
					Console.WriteLine("No " + words[1] + " button on the screen");
				break;
			case "shoot": Shoot(words[1]); break;
			case "tapat": Host.Tap(float.Parse(words[1]), float.Parse(words[2])); break;
			case "drag": Host.Drag(float.Parse(words[1])); break;
			case "key": Host.Key(Enum.Parse<KeyCode>(words[1])); break;
			case "screen":
				// A run of equal lines shows once with its count.
				for (int i = 0, n; i < Host.screen.Count; i += n)
				{
					// Counts how many following lines equal line i: for screen lines A, A, B this
					// gives n = 2 and prints "A x2", then i = 2 prints "B".
					for (n = 1; i + n < Host.screen.Count && Host.screen[i + n] == Host.screen[i]; n++) { }
					Console.WriteLine(Host.screen[i].Replace("\n\n", " ").Replace("\n", " ") + (n > 1 ? " x" + n : ""));
				}
				break;
			case "objects":
				foreach (var o in Host.Objects) Console.WriteLine(Describe(o));
				break;
			default: Console.WriteLine(usage); break;
		}
	}

	// Taps where the main camera sees the object.
	public static void Shoot(string name)
	{
		var target = Host.Objects.FirstOrDefault(o => o.name == name);
		// With no such object or no main camera the point stays Vector3.zero, whose z of 0 fails
		// the depth test below, so the name is reported as not in view.
		var point = target == null || Camera.main == null ? Vector3.zero : Camera.main.WorldToScreenPoint(target.transform.position);
		if (point.z <= 0 || point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height)
			Console.WriteLine(name + " is not in view");
		else
			Host.Tap(point.x, point.y);
	}

	static string Describe(GameObject o)
	{
		string line = o.name + " at " + o.transform.position + " facing " + o.transform.eulerAngles;
		var animation = o.GetComponent<Animation>();
		// With no Animation the null-conditional leaves clip null; otherwise it is the first clip
		// name that IsPlaying reports as running.
		string clip = animation?.clips.Keys.FirstOrDefault(animation.IsPlaying);
		if (clip != null) line += ", plays " + clip;
		var texture = o.GetComponent<Renderer>()?.material.mainTexture;
		if (texture != null) line += ", shows " + texture.name;
		var text = o.GetComponent<GUIText>();
		if (text != null) line += ", text " + text.text;
		var sound = o.GetComponent<AudioSource>();
		if (sound != null && sound.isPlaying) line += sound.mute ? ", sound muted" : ", sound playing";
		// Names the disabled behaviours, such as the BlurEffect each level adds switched off.
		var off = o.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name).ToArray();
		if (off.Length > 0) line += ", off: " + string.Join(" ", off);
		return line;
	}
}
