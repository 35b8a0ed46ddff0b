// Stand-in for the Unity engine's player loop, time, levels, input, saved preferences, audio and UI
// (namespaces UnityEngine and UnityEngine.UI): a plain replacement that the example drives frame by
// frame, with only the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side of the stand-in: the example builds scenes, presses keys and runs frames.
	/// </summary>
	public static class Engine {
		public const float FrameLength = 1f / 30f;
		/// <summary>
		/// Fills the scene of a build index when a level loads.
		/// </summary>
		public static Action<int> BuildScene;
		public static bool QuitRequested;
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<GameObject> pendingDestroy = new List<GameObject> ();
		internal static float realTime;
		internal static KeyCode? keyDown;
		static readonly List<Routine> routines = new List<Routine> ();
		static KeyCode? keyPressed;
		static int frame;
		internal static int levelToLoad = -1;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int steppedIn;
		}

		/// <summary>
		/// Destroys every object and clears time, input and waiting routines, as at a fresh start.
		/// </summary>
		public static void Reset () {
			foreach (GameObject g in scene.Where (g => g.transform.parent == null).ToArray ()) {
				Remove (g);
			}
			routines.Clear ();
			pendingDestroy.Clear ();
			levelToLoad = -1;
			keyPressed = null;
			QuitRequested = false;
			Time.timeScale = 1;
			Time.time = 0;
		}

		/// <summary>
		/// Takes the object and its children out of the scene, to be copied by Instantiate.
		/// </summary>
		public static GameObject Prefab (GameObject g) {
			scene.Remove (g);
			foreach (Transform child in g.transform) {
				Prefab (child.gameObject);
			}
			return g;
		}

		/// <summary>
		/// GetKeyDown answers true for this key during the next frame.
		/// </summary>
		public static void PressKey (KeyCode key) {
			keyPressed = key;
		}

		public static void Frame () {
			frame++;
			keyDown = keyPressed;
			keyPressed = null;
			Time.deltaTime = FrameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			realTime += FrameLength;
			Wake ();
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.enabled && b.started)) {
				Call (b, "Update");
			}
			foreach (Routine r in routines.ToArray ().Where (r => r.steppedIn < frame && Time.time >= r.resumeAt - 0.001f)) {
				routines.Remove (r);
				Step (r.owner, r.body);
			}
			foreach (GameObject g in pendingDestroy.ToArray ()) {
				Remove (g);
			}
			pendingDestroy.Clear ();
			keyDown = null;
			if (levelToLoad >= 0) {
				int level = levelToLoad;
				levelToLoad = -1;
				foreach (GameObject g in scene.Where (g => g.transform.parent == null && !g.kept).ToArray ()) {
					Remove (g);
				}
				BuildScene (level);
				Application.loadedLevel = level;
				Wake ();
			}
		}

		/// <summary>
		/// Awake for behaviours new to the scene, all before any Start; Start for those not started.
		/// A loaded scene wakes at once, so that it is started before anything is pressed in it.
		/// </summary>
		static void Wake () {
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.awoken)) {
				b.awoken = true;
				Call (b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.enabled && !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
		}

		/// <summary>
		/// Behaviours on active objects, skipping any destroyed while the list is walked.
		/// </summary>
		static IEnumerable<MonoBehaviour> Behaviours () {
			return Object.FindObjectsOfType<MonoBehaviour> ().Where (b => b);
		}

		/// <summary>
		/// Runs the routine to its next yield and keeps it waiting, unless it ended or its owner is gone.
		/// </summary>
		internal static void Step (MonoBehaviour owner, IEnumerator body) {
			if (!owner || !body.MoveNext ()) {
				return;
			}
			WaitForSeconds wait = body.Current as WaitForSeconds;
			routines.Add (new Routine { owner = owner, body = body, resumeAt = Time.time + (wait == null ? 0 : wait.seconds), steppedIn = frame });
		}

		/// <summary>
		/// Calls a method without parameters by name, private ones too, if the behaviour has it. As in
		/// the engine, an exception in a script is logged and the frame goes on.
		/// </summary>
		internal static void Call (MonoBehaviour target, string method) {
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				m?.Invoke (target, null);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}

		/// <summary>
		/// The object and its children leave the scene; their behaviours get OnDestroy and their
		/// routines stop.
		/// </summary>
		internal static void Remove (GameObject g) {
			if (!g) {
				return;
			}
			foreach (Transform child in g.transform) {
				Remove (child.gameObject);
			}
			g.transform.parent = null;
			scene.Remove (g);
			g.destroyed = true;
			foreach (Component c in g.components) {
				c.destroyed = true;
				if (c is MonoBehaviour) {
					Call ((MonoBehaviour)c, "OnDestroy");
				}
			}
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// The frame's length times timeScale.
		/// </summary>
		public static float deltaTime;
		/// <summary>
		/// Scaled time since the start.
		/// </summary>
		public static float time;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The level loads at the end of the frame.
		/// </summary>
		public static void LoadLevel (int index) {
			Engine.levelToLoad = index;
		}

		/// <summary>
		/// Every level is on this machine.
		/// </summary>
		public static float GetStreamProgressForLevel (int levelIndex) {
			return 1f;
		}

		public static void Quit () {
			Engine.QuitRequested = true;
		}
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.keyDown == key;
		}
	}

	/// <summary>
	/// Kept in one file in the working folder, read at the first use and written by Save.
	/// </summary>
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (FileName)) {
						foreach (string line in File.ReadAllLines (FileName)) {
							int tab = line.IndexOf ('\t');
							values [line.Substring (0, tab)] = line.Substring (tab + 1);
						}
					}
				}
				return values;
			}
		}

		/// <summary>
		/// 0 for an absent key.
		/// </summary>
		public static int GetInt (string key) {
			int value;
			return Values.ContainsKey (key) && int.TryParse (Values [key], out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			Values [key] = value.ToString ();
		}

		public static string GetString (string key) {
			return Values.ContainsKey (key) ? Values [key] : "";
		}

		public static void SetString (string key, string value) {
			Values [key] = value;
		}

		public static bool HasKey (string key) {
			return Values.ContainsKey (key);
		}

		public static void DeleteAll () {
			Values.Clear ();
		}

		public static void Save () {
			File.WriteAllLines (FileName, Values.Select (pair => pair.Key + "\t" + pair.Value));
		}
	}

	/// <summary>
	/// Plays from Play until Stop, until the clip's length has passed in unscaled time, or until
	/// the source is disabled. Play does nothing while it is disabled.
	/// </summary>
	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		bool playing;
		float startedAt;

		public bool isPlaying {
			get { return playing && clip != null && Engine.realTime - startedAt < clip.length; }
		}

		public void Play () {
			if (enabled) {
				playing = true;
				startedAt = Engine.realTime;
			}
		}

		public void Stop () {
			playing = false;
		}

		internal override void Disabled () {
			playing = false;
		}
	}

	/// <summary>
	/// A blank placeholder: a name and a length in seconds.
	/// </summary>
	public sealed class AudioClip : Object {
		public readonly float length;

		public AudioClip (string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>
	/// A blank placeholder: a name.
	/// </summary>
	public sealed class Sprite : Object {
		public Sprite (string name) {
			this.name = name;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
