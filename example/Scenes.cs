// The scenes that Unity's editor holds, built from code by build index: the objects and the fields
// that the scripts use. Sprites and clips are blank placeholders.
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Host.Start hands this method to Engine.BuildScene. Engine.Frame calls it at the end of a
	/// frame in which a level was asked for. By then every root object that is not kept across
	/// loads has been removed, and the new behaviours are woken right after it.
	/// </summary>
	public static void Build (int index) {
		// An index outside 0 to 5 builds nothing, which leaves only the kept objects.
		switch (index) {
		case 0: MainMenu (); break;
		case 1: Panel ("Loading", "LOADING...").AddComponent<Loading> (); break;
		case 2: Mission (); break;
		case 3: Result ("MISSION CLEARED"); break;
		case 4: Result ("MISSION FAILED"); break;
		case 5: Freeplay (); break;
		}
	}

	static void MainMenu () {
		// Scene 0 makes these managers each time it loads. AdsInappManager's Awake destroys a
		// second instance, and the first test checks that a return to the menu leaves one of each.
		Make ("GlobalGameObject").AddComponent<GlobalGameObject> ();
		GameObject music = Make ("MusicManager");
		music.AddComponent<AudioSource> ();
		music.AddComponent<MusicManager> ().songs = new[] { new AudioClip ("Song 1", 150), new AudioClip ("Song 2", 180), new AudioClip ("Song 3", 120) };
		GameObject sound = Make ("SoundManager");
		sound.AddComponent<AudioSource> ();
		sound.AddComponent<SoundManager> ().soundToPlay = new AudioClip ("Click", 0.3f);
		Make ("AdsInAppManager").AddComponent<AdsInappManager> ();

		GameObject popUps = Make ("PopupManager");
		PopUpManager popUpManager = popUps.AddComponent<PopUpManager> ();
		// The popup and its two labels start hidden under PopupManager, and so does the quit
		// panel. PopUpManager's display methods activate them, and ClosePopUpPressed hides both.
		popUpManager.popUp = Make ("PopUp", popUps, false);
		popUpManager.popUpHeadingText = Label ("Heading", "", popUpManager.popUp);
		popUpManager.popUpMessageText = Label ("Message", "", popUpManager.popUp);
		// Each heading names the object and the public methods that Host's click command can call
		// on it, and show prints these headings.
		popUpManager.applicationQuitPopUp = Panel ("QuitPopUp", "Do you want to quit the game? (PopupManager: QuitApplicationPressed, ClosePopUpPressed)", popUps, false);

		MainMenuUIManager menu = Make ("ScriptManager").AddComponent<MainMenuUIManager> ();
		menu.mainMenu = Panel ("MainMenu", "MAIN MENU (ScriptManager: PlayPressed, MoreGamesPressed, AppOfTheDayPressed, RateUsPressed)");
		// Only the main menu starts active. The mode sprites are in arrow order: index 0 is Free
		// Play and index 1 is Missions.
		menu.selectMode = Panel ("SelectMode", "SELECT MODE (ScriptManager: ModePreviousArrowPressed, ModeNextArrowPressed, ModeNextButtonPressed, ModeBackButtonPressed)", null, false);
		menu.modeSprite = new[] { new Sprite ("Free Play"), new Sprite ("Missions") };
		menu.modeImage = Picture ("ModeImage", menu.modeSprite [0], menu.selectMode);
		menu.modePreviousArrow = Make ("ModePreviousArrow", menu.selectMode);
		menu.modeNextArrow = Make ("ModeNextArrow", menu.selectMode);
		menu.selectLevel = Panel ("SelectLevel", "SELECT LEVEL (ScriptManager: PreviousArrowPressed, NextArrowPressed, StartMissionPressed, SelectLevelBackButtonPressed)", null, false);
		menu.missionSprite = Sprites ();
		menu.missionImage = Picture ("MissionImage", menu.missionSprite [0], menu.selectLevel);
		menu.missionObjectiveText = Label ("MissionObjective", "Destroy 1 SUV", menu.selectLevel);
		// Level 1 is shown first and the first test expects it open, so the lock starts hidden.
		menu.lockImage = Make ("LockImage", menu.selectLevel, false);
		menu.previousArrow = Make ("PreviousArrow", menu.selectLevel);
		menu.nextArrow = Make ("NextArrow", menu.selectLevel);
	}

	static void Mission () {
		GameObject scripts = Make ("ScriptManager");
		GameLogic logic = scripts.AddComponent<GameLogic> ();
		MainGameUIManager ui = scripts.AddComponent<MainGameUIManager> ();
		logic.player = Player ();
		logic.FPSMain = Make ("FPSMain");
		// There are ten angles, one for each level; a test expects level 1's player and FPSMain to
		// face 10 degrees.
		logic.yAngles = new float[] { 10, 45, 80, 115, 150, 185, 220, 255, 290, 325 };
		logic.levelsContainer = Make ("Levels");
		for (int level = 1; level <= 10; level++) {
			GameObject levelObject = Make ("Level_" + level, logic.levelsContainer, false);
			Make ("Cars", levelObject);
			// A level's spawn point lies at x = level * 10 - 50, so level 1 is at (-40, 15, -30)
			// and level 10 at (50, 15, -30). Its parents sit at the origin, so this is also its
			// world position.
			Make ("SpawnPoint", levelObject).transform.localPosition = new Vector3 (level * 10 - 50, 15, -30);
		}
		// A mission and free play share the road, and the out parameters fill the logic's four
		// fields directly.
		Road (out logic.spawnPoint, out logic.pathManagers, out logic.carPrefabs, out logic.explosionPrefab);
		ui.pauseCanvas = PauseCanvas ();
		// In a mission the counter label belongs to the UI manager, while in free play, below, it
		// belongs to the logic.
		ui.killCounter = Label ("KillCounter", "", null);
	}

	static void Freeplay () {
		GameObject scripts = Make ("ScriptManager");
		FreeplayLogic logic = scripts.AddComponent<FreeplayLogic> ();
		FreeplayUIManager ui = scripts.AddComponent<FreeplayUIManager> ();
		logic.player = Player ();
		Road (out logic.spawnPoint, out logic.pathManagers, out logic.carPrefabs, out logic.explosionPrefab);
		ui.pauseCanvas = PauseCanvas ();
		logic.killCounter = Label ("KillCounter", "", null);
	}

	/// <summary>
	/// Scenes 3 and 4: the same result screen under its own heading.
	/// </summary>
	static void Result (string heading) {
		// The panel is the ScriptManager itself, so click ScriptManager reaches the result
		// buttons. Both result scenes use the same LevelFailed behaviour.
		GameObject scripts = Panel ("ScriptManager", heading + " (ScriptManager: mainMenuClicked, moreAppsClicked, replayClicked)");
		LevelFailed result = scripts.AddComponent<LevelFailed> ();
		result.missionSprite = Sprites ();
		// There is no sprite at build time; a test expects the failed screen to show the played
		// mission's sprite once it has loaded.
		result.missionImage = Picture ("MissionImage", null, scripts);
		result.missionDetails = Label ("MissionDetails", "", scripts);
	}

	static GameObject Player () {
		GameObject player = Make ("Player");
		player.tag = "Player";
		player.AddComponent<FPSInputControllerMobile> ();
		player.AddComponent<FPSController> ();
		return player;
	}

	static GameObject PauseCanvas () {
		// The canvas is hidden until the game pauses, and its buttons are called on ScriptManager,
		// not on the canvas.
		return Panel ("PauseCanvas", "PAUSED (ScriptManager: resumeClicked, replayClicked, mainMenuClicked)", null, false);
	}

	/// <summary>
	/// The road below the roof: where cars appear, the two paths they drive, the cars and the
	/// explosion.
	/// </summary>
	static void Road (out GameObject spawnPoint, out PathManager[] paths, out GameObject[] cars, out GameObject explosion) {
		spawnPoint = Make ("CarSpawnPoint");
		spawnPoint.transform.localPosition = new Vector3 (-60, 0, 20);
		// Both paths are 120 units long along x, at z 20 and z 30, and they run in opposite
		// directions.
		paths = new[] { Path ("Path_1", 20, -60, 60), Path ("Path_2", 30, 60, -60) };
		// Each car's name and tag are its type, and Shoot and WaitForCar pick cars by that tag.
		cars = new[] { "SUV", "Truck", "Limo", "CopCar", "Saloon", "Coupe" }.Select (Car).ToArray ();
		// The explosion is made in the scene and then taken out, so only copies made by
		// Instantiate are ever active.
		explosion = Engine.Prefab (Make ("Explosion"));
	}

	static PathManager Path (string name, float z, float from, float to) {
		PathManager path = Make (name).AddComponent<PathManager> ();
		for (int point = 0; point < 3; point++) {
			// This gives three waypoints at the start, middle and end: for Path_1, x = -60 + 120 *
			// point / 2 gives -60, 0 and 60.
			Make ("Waypoint_" + point, path.gameObject).transform.localPosition = new Vector3 (from + (to - from) * point / 2, 0, z);
		}
		return path;
	}

	static GameObject Car (string tag) {
		GameObject car = Make (tag);
		car.tag = tag;
		car.AddComponent<CarLogic> ();
		splineMove move = car.AddComponent<splineMove> ();
		move.speed = 10;
		// At speed 10 a car crosses a 120-unit path in 12 seconds of scaled time, and then
		// splineMove sends DestroyCar to it.
		move.endMessage = "DestroyCar";
		// Only the Limo's wheels get limoWheels.
		Make ("Wheels", car).AddComponent<WheelRotate> ().limoWheels = tag == "Limo";
		// The car is taken out of the scene with its wheels, so FindObjectsOfType finds no
		// CarLogic until a copy is made.
		return Engine.Prefab (car);
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject (name);
		// The parent setter keeps the world position, so a new child stays at the world origin.
		// Callers that want an offset set localPosition afterwards.
		if (parent) g.transform.parent = parent.transform;
		// Activity is set after parenting. An inactive object hides its children from Find and
		// FindObjectsOfType.
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// A panel holds a heading, so that show reveals it.
	/// </summary>
	static GameObject Panel (string name, string heading, GameObject parent = null, bool active = true) {
		GameObject panel = Make (name, parent, active);
		Label ("Heading", heading, panel);
		return panel;
	}

	static Text Label (string name, string text, GameObject parent) {
		// Labels are always made active, and only an inactive parent hides them.
		Text label = Make (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static Image Picture (string name, Sprite sprite, GameObject parent) {
		Image picture = Make (name, parent).AddComponent<Image> ();
		picture.sprite = sprite;
		return picture;
	}

	static Sprite[] Sprites () {
		// These are mission sprites 1 to 10, so level n's sprite sits at index n - 1.
		return Enumerable.Range (1, 10).Select (level => new Sprite ("Mission " + level)).ToArray ();
	}
}
