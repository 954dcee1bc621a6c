/*
 * Stand-in for the log viewer plug-in that ReporterGUI draws: each draw prints the log lines
 * (UnityEngine.Debug.Log) not yet shown.
 */
using System;
using UnityEngine;

public class Reporter : MonoBehaviour {
	static int shown;

	public void OnGUIDraw() {
		for (; shown < UnityEngine.Debug.lines.Count; shown++) {
			Console.WriteLine("log: " + UnityEngine.Debug.lines[shown]);
		}
	}
}
