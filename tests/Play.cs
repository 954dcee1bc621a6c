// Test helper: each test starts a scene from empty prefs as the player does, and drives it with the
// player's commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for all test classes: the test framework builds a new instance per test, so the constructor
/// resets shared state before each one.
/// </summary>
public abstract class Play {
	readonly StringWriter printed = new StringWriter();

	protected Play() {
		// Console output goes into a per-test buffer, which Printed then reads.
		Console.SetOut(printed);
		PlayerPrefs.DeleteAll();
		Pauser.paused = Pauser.muted = Pauser.slowed = false;
		Time.timeScale = 1;
		// A fixed seed makes random spawns repeat from run to run.
		UnityEngine.Random.seed = 3;
	}

	protected string Printed { get { return printed.ToString(); } }

	protected static void Start(string level, params (string key, int value)[] prefs) {
		// Prefs are written before the scene starts so that its start-up code reads them.
		foreach ((string key, int value) p in prefs) {
			PlayerPrefs.SetInt(p.key, p.value);
		}
		Player.Start(level);
		// One 0.02 s step lets the new scene run its first frame before anything is asserted.
		Do("wait 0.02");
	}

	protected static void Do(params string[] commands) {
		foreach (string command in commands) {
			Player.Do(command);
		}
	}

	protected static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	protected static string Text(string name) {
		return Find(name).GetComponent<TextMesh>().text;
	}

	protected static bool Flag(string name, string flag) {
		return Find(name).GetComponent<Animator>().GetBool(flag);
	}

	protected static string Sprite(string name) {
		return Find(name).GetComponent<SpriteRenderer>().sprite.name;
	}

	protected static void WaitUntil(Func<bool> done, float seconds) {
		// Steps in 0.02 s frames until done or the time runs out; for example, 1 second allows at
		// most 50 steps. The final assert fails the test if it is still not done.
		for (int i = 0; i < seconds / 0.02f && !done(); i++) {
			Do("wait 0.02");
		}
		Assert.True(done());
	}

	protected static GameObject Spawn(Func<GameController, GameObject> prefab, float x, float y) {
		GameController game = Find("GameController").GetComponent<GameController>();
		// The prefab is taken from the scene's GameController and placed at (x, y) on the z = 0
		// plane.
		return (GameObject)UnityEngine.Object.Instantiate(prefab(game), new Vector3(x, y, 0), Quaternion.identity);
	}

	// Puts the target in the projectile's path and shoots it with the slingshot.
	protected static void Shoot(GameObject target, float height = 1) {
		Do("press Projectile(Clone)", "move 0 -4.2");
		// The target is moved only after the drag, so it sits in the path when the projectile is
		// released.
		target.transform.position = new Vector3(0, height, 0);
		Do("release", "wait 0.5");
	}
}
