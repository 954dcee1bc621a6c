/*
 * The player: plays the host's part that the engine would. It starts the Splash scene, builds each
 * scene that the game loads (Scenes), and runs frames from typed commands, one a line.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Player {
	const string PrefsFile = "prefs.txt";
	static GameObject pressed;

	public static void Main() {
		PlayerPrefs.Load(PrefsFile);
		Start("Splash");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Do(line);
		}
		PlayerPrefs.Save(PrefsFile);
	}

	public static void Start(string level) {
		Engine.build = name => {
			Console.WriteLine("scene: " + name);
			Scenes.Build(name);
		};
		pressed = null;
		Engine.Load(level);
	}

	public static void Do(string line) {
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		string[] numbers = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds, x = 0, y = 0;
		switch (words[0]) {
		case "":
			break;
		case "wait":
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				Console.WriteLine("wait: give the seconds to run");
				break;
			}
			for (int i = 0; i < Math.Round(seconds / Engine.FrameSeconds); i++) {
				Engine.Frame();
			}
			break;
		case "click":
			if (Press(arg)) {
				Release();
			}
			break;
		case "press":
			Press(arg);
			break;
		case "move":
			if (numbers.Length != 2 || !float.TryParse(numbers[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(numbers[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
				Console.WriteLine("move: give X and Y in world units");
				break;
			}
			Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
			Engine.Frame();
			break;
		case "release":
			Release();
			break;
		case "key":
			if (!Enum.TryParse(arg.ToUpperInvariant(), out KeyCode key) || key == KeyCode.None) {
				Console.WriteLine("key: the game reads P and M");
				break;
			}
			Input.keyUp = key;
			Engine.Frame();
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + words[0] + " (wait, click, press, move, release, key, show, quit)");
			break;
		}
	}

	// Of the active objects of that name, the newest: the projectile in the sling, not the one in flight.
	static bool Press(string name) {
		GameObject go = null;
		foreach (GameObject o in Engine.SceneObjects) {
			if (o.name == name && o.activeInHierarchy) {
				go = o;
			}
		}
		if (go == null) {
			Console.WriteLine("no active object named " + name);
			return false;
		}
		pressed = go;
		Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
		Input.mouseDown = true;
		Engine.Send(go, "OnMouseDown");
		Engine.Frame();
		return true;
	}

	// The release sends OnMouseUp, OnMouseUpAsButton when still over the object, then OnMouseExit.
	static void Release() {
		if (pressed == null) {
			Console.WriteLine("nothing is pressed");
			return;
		}
		GameObject go = pressed;
		pressed = null;
		Engine.Send(go, "OnMouseUp");
		Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector3 centre = go.transform.position;
		Vector3 extents = go.renderer == null ? Vector3.zero : go.renderer.bounds.extents;
		if (Math.Abs(mouse.x - centre.x) <= extents.x + 0.01f && Math.Abs(mouse.y - centre.y) <= extents.y + 0.01f) {
			Engine.Send(go, "OnMouseUpAsButton");
		}
		Engine.Send(go, "OnMouseExit");
		Engine.Frame();
	}

	// Each active object that shows something: position, text, sprite, band points, animator flags.
	// What lies in a panel that has moved out of the screen is left out.
	static void Show() {
		foreach (GameObject go in Engine.SceneObjects) {
			Renderer r = go.renderer;
			Animator animator = go.GetComponent<Animator>();
			string flags = animator == null ? "" : string.Join(", ", animator.SetFlags());
			if (!go.activeInHierarchy || (r == null || !r.enabled) && flags == "" || OutOfScreen(go.transform.parent)) {
				continue;
			}
			string line = go.name + " " + go.transform.position;
			TextMesh text = go.GetComponent<TextMesh>();
			if (r is MeshRenderer && text == null && flags == "") {
				continue;
			}
			if (text != null) {
				line += " \"" + text.text + "\"";
			}
			SpriteRenderer sprite = r as SpriteRenderer;
			if (sprite != null && sprite.sprite != null) {
				line += " sprite " + sprite.sprite.name;
			}
			LineRenderer band = r as LineRenderer;
			if (band != null) {
				line += " from " + band.positions[1] + " to " + band.positions[0];
			}
			if (r != null && !r.enabled) {
				line += " (hidden)";
			}
			if (flags != "") {
				line += " [" + flags + "]";
			}
			Console.WriteLine(line);
		}
	}

	static bool OutOfScreen(Transform t) {
		for (; t != null; t = t.parent) {
			Animator animator = t.GetComponent<Animator>();
			if (animator != null && animator.GetBool("Out")) {
				return true;
			}
		}
		return false;
	}
}
