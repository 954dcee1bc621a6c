/*
 * Stand-in for the Unity engine's static services: time, input, screen, scenes, prefs, the log, the
 * Play Games social service and the phone's Java bridge (each call is printed; the Java classes live
 * on the phone and are not written).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public enum KeyCode { None, M, P }

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		internal static double levelStart;

		public static float deltaTime { get { return Engine.FrameSeconds * timeScale; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - levelStart); } }
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static KeyCode keyUp;

		public static bool GetMouseButtonDown(int button) {
			// Only the left button is ever reported pressed; Unity also answers for buttons 1 and
			// 2.
			return button == 0 && mouseDown;
		}

		public static bool GetKeyUp(KeyCode key) {
			return keyUp == key;
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed size, where Unity gives the real screen's.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel(string name) {
			Engine.pending = name;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Held in memory until Save writes them; Unity keeps prefs on disk by itself.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) {
			return values.TryGetValue(key, out object v) && v is int i ? i : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static float GetFloat(string key) {
			return values.TryGetValue(key, out object v) && v is float f ? f : 0;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}

		// The phone keeps prefs between runs: here a file of lines "key<TAB>int|float<TAB>value".
		public static void Load(string path) {
			if (!File.Exists(path)) {
				return;
			}
			foreach (string line in File.ReadAllLines(path)) {
				string[] part = line.Split('\t');
				if (part.Length != 3) {
					continue;
				}
				if (part[1] == "float") {
					values[part[0]] = float.Parse(part[2], CultureInfo.InvariantCulture);
				} else {
					values[part[0]] = int.Parse(part[2], CultureInfo.InvariantCulture);
				}
			}
		}

		public static void Save(string path) {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> v in values) {
				string type = v.Value is float ? "float" : "int";
				lines.Add(v.Key + "\t" + type + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(path, lines);
		}
	}

	public static class Debug {
		internal static List<string> lines = new List<string>();

		public static void Log(object message) {
			// Stored in lines instead of written to Unity's log.
			lines.Add(message == null ? "Null" : message.ToString());
		}
	}

	public static class Social {
		public class LocalUser {
			/// <summary>
			/// Succeeds at once every time, with no sign-in as on the real service.
			/// </summary>
			public void Authenticate(Action<bool> callback) {
				callback(true);
			}
		}

		public static LocalUser localUser = new LocalUser();
		static Dictionary<string, long> scores = new Dictionary<string, long>();
		static Dictionary<string, double> achievements = new Dictionary<string, double>();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			if (!scores.TryGetValue(board, out long best) || score > best) {
				scores[board] = score;
			}
			callback(true);
		}

		public static void ReportProgress(string achievement, double progress, Action<bool> callback) {
			achievements[achievement] = progress;
			callback(true);
		}

		public static void ShowLeaderboardUI() {
			Console.WriteLine("Play Games: leaderboards" + (scores.Count == 0 ? ": none yet" : ""));
			foreach (KeyValuePair<string, long> s in scores) {
				Console.WriteLine("  " + s.Key + ": " + s.Value);
			}
		}

		public static void ShowAchievementsUI() {
			Console.WriteLine("Play Games: achievements" + (achievements.Count == 0 ? ": none yet" : ""));
			foreach (KeyValuePair<string, double> a in achievements) {
				Console.WriteLine("  " + a.Key + ": " + a.Value + "%");
			}
		}
	}

	// A Java object on the phone, made with its class's constructor; its calls are printed.
	public class AndroidJavaObject {
		string className;
		bool isClass;

		public AndroidJavaObject(string className) : this(className, false) {
		}

		internal AndroidJavaObject(string className, bool isClass) {
			this.className = className;
			this.isClass = isClass;
		}

		protected void Print(string method, object[] args) {
			Console.WriteLine("phone: " + className + "." + method + "(" + string.Join(", ", args) + ")");
		}

		// The class's own object (an AndroidJavaClass) is a java.lang.Class, which holds none of
		// the class's instance methods.
		public T Call<T>(string method, params object[] args) {
			if (isClass) {
				throw new Exception("java.lang.NoSuchMethodError: no non-static method " + className + "." + method);
			}
			Print(method, args);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className, true) {
		}

		public void CallStatic(string method, params object[] args) {
			Print(method, args);
		}

		public T CallStatic<T>(string method, params object[] args) {
			Print(method, args);
			return default(T);
		}
	}
}
