// The host's part, which in Unity the player's touches do: starts the game at scene 0, then reads
// one command a line and runs one frame after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	const string Commands = "commands: click OBJECT METHOD, key escape, wait SECONDS, shoot TAG, show";

	public static void Main () {
		Start ();
		Console.WriteLine ("The main menu is loaded; " + Commands);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null) {
			Execute (line);
		}
	}

	/// <summary>
	/// Destroys whatever is there, loads scene 0 and runs its first frame.
	/// </summary>
	public static void Start () {
		Engine.Reset ();
		Engine.BuildScene = Scenes.Build;
		Application.LoadLevel (0);
		Engine.Frame ();
		Engine.Frame ();
	}

	public static void Execute (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words [0] : "";
		float seconds;
		if (verb == "click" && words.Length == 3) {
			Click (words [1], words [2]);
		} else if (verb == "key" && words.Length == 2 && words [1] == "escape") {
			Engine.PressKey (KeyCode.Escape);
		} else if (verb == "wait" && words.Length == 2 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			for (int frame = 1; frame < Math.Round (seconds / Engine.FrameLength); frame++) {
				Engine.Frame ();
			}
		} else if (verb == "shoot" && words.Length == 2) {
			Shoot (words [1]);
		} else if (verb == "show" && words.Length == 1) {
			Show ();
		} else {
			Console.WriteLine ("unknown command: " + line + "; " + Commands);
			return;
		}
		Engine.Frame ();
	}

	/// <summary>
	/// What a button does: calls the public method on the active object's behaviours.
	/// </summary>
	static void Click (string objectName, string method) {
		GameObject target = GameObject.Find (objectName);
		if (!target) {
			Console.WriteLine ("no active object " + objectName);
		} else if (!UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ().Any (b => b.gameObject == target && b.GetType ().GetMethod (method, Type.EmptyTypes) != null)) {
			Console.WriteLine (objectName + " has no method " + method);
		} else {
			target.SendMessage (method);
		}
	}

	/// <summary>
	/// The sniper's hit, which the kit reports to the game's logic.
	/// </summary>
	static void Shoot (string tag) {
		GameObject car = GameObject.FindWithTag (tag);
		if (!car || car.GetComponent<CarLogic> () == null) {
			Console.WriteLine ("no car tagged " + tag + " in sight");
		} else if (Application.loadedLevel == 2) {
			GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().ExplodeCar (car);
		} else {
			GameObject.Find ("ScriptManager").GetComponent<FreeplayLogic> ().ExplodeCar (car);
		}
	}

	static void Show () {
		Console.WriteLine ("level " + Application.loadedLevel + ", timeScale " + Time.timeScale);
		foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform> ().Where (t => t.parent == null)) {
			Show (root, "");
		}
	}

	/// <summary>
	/// One line for the object, by its path, with its text, sprite, playing clip, tag, position
	/// and angles; then its active children.
	/// </summary>
	static void Show (Transform t, string path) {
		path += t.name;
		Text text = t.GetComponent<Text> ();
		Image image = t.GetComponent<Image> ();
		AudioSource audio = t.GetComponent<AudioSource> ();
		string line = path;
		if (text) line += " \"" + text.text + "\"";
		if (image && image.sprite) line += " sprite " + image.sprite.name;
		if (audio && audio.isPlaying) line += " playing " + audio.clip.name;
		if (t.gameObject.tag != "Untagged") line += " tag " + t.gameObject.tag;
		if (t.position.magnitude > 0) line += " at " + t.position;
		if (t.localEulerAngles.magnitude > 0) line += " angles " + t.localEulerAngles;
		Console.WriteLine (line);
		foreach (Transform child in t) {
			if (child.gameObject.activeSelf) Show (child, path + "/");
		}
	}
}
