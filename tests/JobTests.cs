/*
 * Drives the game end to end through Host.Execute, with the same commands a player types, and
 * checks scenes, UI state, saved preferences and the ad requests printed by the stub. Each test
 * builds a fresh engine in the constructor. Run captures console output so that printed ad
 * requests can be asserted, and the lookup helpers see only active objects through
 * GameObject.Find. Time passes in frames of 1/30 second, so wait N advances scaled time by N
 * seconds. Parallel runs are turned off because Engine, Time and PlayerPrefs are static and shared
 * by all tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The jobs, driven by the example's commands. Each test starts from scene 0 with the preferences
/// cleared.
/// </summary>
public class JobTests {
	/// <summary>
	/// This clicks Play, then the mode arrow from Free Play to Missions, then Next, which reaches
	/// the level select with level 1 shown.
	/// </summary>
	const string ToMissions = "click ScriptManager PlayPressed|click ScriptManager ModeNextArrowPressed|click ScriptManager ModeNextButtonPressed";

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before each one. DeleteAll empties
	/// the preferences in memory without touching the file, and Host.Start then resets the engine
	/// and loads the menu, whose first start writes the level keys again.
	/// </summary>
	public JobTests () {
		PlayerPrefs.DeleteAll ();
		Host.Start ();
	}

	/// <summary>
	/// Runs the commands, one a line or split at |, and returns what they printed.
	/// </summary>
	static string Run (params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		// The console is swapped for the run and restored in finally, so a failing command does
		// not leave it captured.
		Console.SetOut (output);
		try {
			// Each part becomes one Host.Execute, which runs at least one frame.
			foreach (string command in commands.SelectMany (c => c.Split ('|'))) {
				Host.Execute (command);
			}
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	static bool Shown (string name) {
		// Find skips objects whose own activity or a parent's is off, so true here means shown in
		// the hierarchy.
		return GameObject.Find (name) != null;
	}

	static string TextOf (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	static string SpriteOf (string name) {
		return GameObject.Find (name).GetComponent<Image> ().sprite.name;
	}

	static string Playing (string name) {
		AudioSource source = GameObject.Find (name).GetComponent<AudioSource> ();
		// isPlaying also turns false once the clip's length has passed in unscaled time, so a
		// short clip ends even while the game is paused.
		return source.isPlaying ? source.clip.name : null;
	}

	static T Script<T> () {
		return GameObject.Find ("ScriptManager").GetComponent<T> ();
	}

	static MainMenuUIManager Menu {
		get { return Script<MainMenuUIManager> (); }
	}

	static PopUpManager PopUps {
		get { return GameObject.Find ("PopupManager").GetComponent<PopUpManager> (); }
	}

	/// <summary>
	/// Waits, a car at a time, until one that the test may shoot is on the road; returns its tag.
	/// </summary>
	static string WaitForCar (Func<string, bool> wanted) {
		// The loop gives up after at most 200 tries of three seconds each (90 frames), which is
		// 600 seconds of game time.
		for (int car = 0; car < 200; car++) {
			CarLogic found = UnityEngine.Object.FindObjectsOfType<CarLogic> ().FirstOrDefault (c => wanted (c.gameObject.tag));
			if (found) {
				return found.gameObject.tag;
			}
			Run ("wait 3");
		}
		throw new Exception ("no such car came");
	}

	static void StartMissionOne () {
		// wait 0.1 is three frames, which is enough for the loading scene to move on to level 2.
		Run (ToMissions, "click ScriptManager StartMissionPressed", "wait 0.1");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void FirstStartSetsUpTheMissionsOnceShowsTheMenuAndKeepsOneOfEachManager () {
		Assert.Equal (0, PlayerPrefs.GetInt ("level1Locked"));
		// Levels 2 to 10 start locked, and only level 1 is open.
		Assert.All (Enumerable.Range (2, 9), level => Assert.Equal (1, PlayerPrefs.GetInt ("level" + level + "Locked")));
		Assert.Equal ("Destroy 4 Limosines", PlayerPrefs.GetString ("level4Details"));
		Assert.Equal (8, PlayerPrefs.GetInt ("level10Target"));
		Assert.True (Shown ("MainMenu"));
		Assert.Equal ("Song 1", Playing ("MusicManager"));

		// Free Play is still chosen here, so this goes through the loading scene into free play
		// and back to the menu, which rebuilds its managers.
		Run ("click ScriptManager PlayPressed|click ScriptManager ModeNextButtonPressed|wait 1|click ScriptManager mainMenuClicked|wait 1");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Single (UnityEngine.Object.FindObjectsOfType<MusicManager> ());
		Assert.Single (UnityEngine.Object.FindObjectsOfType<SoundManager> ());
		Assert.Single (UnityEngine.Object.FindObjectsOfType<AdsInappManager> ());
		Assert.Single (UnityEngine.Object.FindObjectsOfType<GlobalGameObject> ());

		// Without DeleteAll, the second start keeps the unlocked level 2 rather than locking it
		// again.
		PlayerPrefs.SetInt ("level2Locked", 0);
		Host.Start ();
		Assert.Equal (0, PlayerPrefs.GetInt ("level2Locked"));
	}

	[Fact]
	public void MainMenuButtonsAskForTheirPagesAndPlayTheClick () {
		string[] printed = new[] { "MoreGamesPressed", "AppOfTheDayPressed", "RateUsPressed" }.Select (button => {
			// One second is 30 frames of real time, longer than the 0.3 second click clip, so the
			// previous click has stopped.
			Run ("wait 1");
			Assert.Null (Playing ("SoundManager"));
			string output = Run ("click ScriptManager " + button);
			Assert.Equal ("Click", Playing ("SoundManager"));
			return output;
		}).ToArray ();
		Assert.Contains ("more apps", printed [0]);
		Assert.Contains ("rating page", printed [2]);

		// App of the day with no video available
		Assert.Contains ("interstitial", printed [1]);
		// All three video checks in the ads stub answer false, so the game asks for an
		// interstitial and shows the Sorry popup instead.
		Assert.DoesNotContain ("video", printed [1]);
		Assert.True (PopUps.popUp.activeSelf);
		Assert.Equal ("Sorry", PopUps.popUpHeadingText.text);
	}

	[Fact]
	public void BackOnTheMainMenuAsksWhetherToQuit () {
		// The key counts as down only during the frame that Execute runs after it.
		Run ("key escape");
		Assert.True (Shown ("QuitPopUp"));
		Run ("click PopupManager ClosePopUpPressed");
		Assert.False (Shown ("QuitPopUp"));
		Assert.False (Engine.QuitRequested);

		// Application.Quit in the stub only sets QuitRequested, which ends Host's loop.
		Run ("key escape", "click PopupManager QuitApplicationPressed");
		Assert.True (Engine.QuitRequested);
	}

	[Fact]
	public void PlayShowsModeSelectWhoseArrowsSwitchTheMode () {
		Assert.Contains ("interstitial", Run ("click ScriptManager PlayPressed"));
		Assert.True (Shown ("SelectMode"));
		Assert.False (Shown ("MainMenu"));
		Assert.Equal ("Free Play", SpriteOf ("ModeImage"));
		Assert.False (Shown ("ModePreviousArrow"));

		Run ("click ScriptManager ModeNextArrowPressed");
		Assert.Equal ("Missions", SpriteOf ("ModeImage"));
		Assert.False (Shown ("ModeNextArrow"));
		Assert.True (Shown ("ModePreviousArrow"));

		Run ("click ScriptManager ModePreviousArrowPressed");
		Assert.Equal ("Free Play", SpriteOf ("ModeImage"));
		Run ("click ScriptManager ModeBackButtonPressed");
		Assert.True (Shown ("MainMenu"));
	}

	[Fact]
	public void FreePlayLoadsThroughTheLoadingScene () {
		Run ("click ScriptManager PlayPressed|click ScriptManager ModeNextButtonPressed");
		// The loading scene is level 1, and it hands over to free play, level 5, within three
		// frames.
		Assert.Equal (1, Application.loadedLevel);
		Run ("wait 0.1");
		Assert.Equal (5, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectShowsEachLevelAndHidesTheArrowsAtOneAndTen () {
		Run (ToMissions);
		Assert.True (Shown ("SelectLevel"));
		Assert.False (Shown ("PreviousArrow"));

		Run ("click ScriptManager NextArrowPressed");
		Assert.Equal ("Mission 2", SpriteOf ("MissionImage"));
		Assert.Equal ("Destroy 2 Trucks", TextOf ("MissionObjective"));
		Assert.True (Menu.lockImage.activeSelf);
		Assert.True (Shown ("PreviousArrow"));

		// Eight more steps reach level 10, where the next arrow hides, and nine steps back reach
		// level 1 again.
		Run (Enumerable.Repeat ("click ScriptManager NextArrowPressed", 8).ToArray ());
		Assert.Equal ("Destroy 8 Saloons", TextOf ("MissionObjective"));
		Assert.False (Shown ("NextArrow"));
		Run (Enumerable.Repeat ("click ScriptManager PreviousArrowPressed", 9).ToArray ());
		Assert.Equal ("Destroy 1 SUV", TextOf ("MissionObjective"));
		Assert.False (Menu.lockImage.activeSelf);
		Assert.False (Shown ("PreviousArrow"));

		Run ("click ScriptManager SelectLevelBackButtonPressed");
		Assert.True (Shown ("SelectMode"));
	}

	[Fact]
	public void StartMissionLoadsAnOpenLevelAndRefusesALockedOne () {
		// Level 2 is locked, so the LOCKED popup shows and half a second later the menu is still
		// loaded.
		Run (ToMissions, "click ScriptManager NextArrowPressed|click ScriptManager StartMissionPressed|wait 0.5");
		Assert.Equal (0, Application.loadedLevel);
		Assert.True (PopUps.popUp.activeSelf);
		Assert.Equal ("LOCKED", PopUps.popUpHeadingText.text);

		Run ("click PopupManager ClosePopUpPressed|click ScriptManager PreviousArrowPressed|click ScriptManager StartMissionPressed");
		Assert.Equal (1, Application.loadedLevel);
		Run ("wait 0.1");
		Assert.Equal (2, Application.loadedLevel);
		Assert.True (Shown ("Level_1"));
		Assert.False (Shown ("Level_2"));
		GameObject player = GameObject.Find ("Player");
		// The player stands on Level_1's spawn point and faces the first angle of yAngles, 10
		// degrees.
		Assert.Equal (GameObject.Find ("SpawnPoint").transform.position, player.transform.position);
		Assert.Equal (10, player.transform.localEulerAngles.y);
		Assert.Equal (10, GameObject.Find ("FPSMain").transform.localEulerAngles.y);
	}

	[Fact]
	public void AMissionSendsACarEveryThreeSecondsThatDrivesThePathAndLeaves () {
		StartMissionOne ();
		Assert.Equal ("0/1 SNIPED", TextOf ("KillCounter"));
		// wait 2.9 is 87 frames, and 0.2 more make 3.1 seconds, so the first car comes between the
		// two.
		Run ("wait 2.9");
		Assert.Empty (UnityEngine.Object.FindObjectsOfType<CarLogic> ());
		Run ("wait 0.2");
		GameObject first = UnityEngine.Object.FindObjectsOfType<CarLogic> ().Single ().gameObject;
		Run ("wait 3");
		Assert.Equal (2, UnityEngine.Object.FindObjectsOfType<CarLogic> ().Length);
		// The car's only child, its wheels, has turned, while the body keeps its angles at zero.
		Assert.NotEqual (0, first.transform.Cast<Transform> ().Single ().localEulerAngles.magnitude);
		Assert.Equal (0, first.transform.localEulerAngles.magnitude);

		// Each path is 120 units long at speed 10, which takes 12 seconds. The first car, sent at
		// about 3 seconds, has reached the end by 16.1 seconds and been destroyed.
		Run ("wait 10");
		Assert.False ((bool)first);
	}

	[Fact]
	public void ClearingAMissionOpensTheNextOne () {
		StartMissionOne ();
		// Only copies are in the scene, so shoot hits a car on the road, not the template.
		WaitForCar (tag => tag == "SUV");
		Run ("shoot SUV");
		Assert.Equal ("1/1 SNIPED", TextOf ("KillCounter"));
		// The cleared screen, level 3, loads between 1.9 and 2.1 seconds after the hit.
		Run ("wait 1.9");
		Assert.Equal (2, Application.loadedLevel);
		Run ("wait 0.2");
		Assert.Equal (3, Application.loadedLevel);

		// Back at the level select, level 2 now shows without its lock.
		Run ("wait 0.1|click ScriptManager mainMenuClicked|wait 0.1", ToMissions, "click ScriptManager NextArrowPressed");
		Assert.False (Menu.lockImage.activeSelf);
		Run ("click ScriptManager StartMissionPressed|wait 0.1");
		Assert.Equal (2, Application.loadedLevel);
		Assert.True (Shown ("Level_2"));
	}

	/// <summary>
	/// Each level counts only its own car; a level outside 1 to 10 neither counts nor loses.
	/// </summary>
	[Fact]
	public void CountKillsCountsEachLevelsOwnCar () {
		StartMissionOne ();
		GameLogic logic = Script<GameLogic> ();
		// A target that no level reaches keeps any level from being cleared while the loop counts.
		logic.carsToKill = 99;
		string[] targets = { "SUV", "Truck", "SUV", "Limo", "CopCar", "Saloon", "Coupe", "CopCar", "Coupe", "Saloon" };
		for (int level = 1; level <= 11; level++) {
			logic.level = level;
			// Level n's own car is targets[n - 1]. Level 11 gets an SUV that must not count, so
			// the total stays at 10.
			logic.CountKills (new GameObject ("car") { tag = level <= 10 ? targets [level - 1] : "SUV" });
			Assert.Equal (Math.Min (level, 10), logic.carsKilled);
		}
		// The scene is still level 2 after three seconds, so the eleventh hit did not fail the
		// mission.
		Run ("wait 3");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void PausingStopsTheMissionUntilResumeAndOffersReplayAndMenu () {
		StartMissionOne ();
		// Pausing asks for both an interstitial and a video, sets timeScale to 0 and switches off
		// both first-person controllers.
		string asked = Run ("click ScriptManager pauseClicked");
		Assert.Contains ("interstitial", asked);
		Assert.Contains ("video", asked);
		Assert.True (Shown ("PauseCanvas"));
		Assert.Equal (0, Time.timeScale);
		Assert.False (GameObject.Find ("Player").GetComponent<FPSController> ().enabled);
		Assert.False (GameObject.Find ("Player").GetComponent<FPSInputControllerMobile> ().enabled);

		// Back while already paused asks for no more ads.
		Assert.Equal ("", Run ("key escape|wait 5"));
		// With timeScale at 0, deltaTime is 0 and Time.time stands still, so no car was sent
		// during those five seconds.
		Assert.Empty (UnityEngine.Object.FindObjectsOfType<CarLogic> ());

		Run ("click ScriptManager resumeClicked");
		Assert.False (Shown ("PauseCanvas"));
		Assert.Equal (1, Time.timeScale);
		Assert.True (GameObject.Find ("Player").GetComponent<FPSController> ().enabled);
		Assert.True (GameObject.Find ("Player").GetComponent<FPSInputControllerMobile> ().enabled);

		// Back while playing pauses again and asks for an interstitial.
		Assert.Contains ("interstitial", Run ("key escape"));
		Run ("click ScriptManager replayClicked|wait 0.1");
		Assert.Equal (2, Application.loadedLevel);
		// Replay reloads level 2 on the same level, and the mission plays no music.
		Assert.Equal (1, Script<GameLogic> ().level);
		Assert.Null (Playing ("MusicManager"));

		Run ("click ScriptManager pauseClicked|click ScriptManager mainMenuClicked|wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
		// Leaving from the pause screen restores timeScale 1 and the menu music.
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("Song 1", Playing ("MusicManager"));
	}

	[Fact]
	public void AWrongHitShowsTheFailedScreenWithItsButtons () {
		StartMissionOne ();
		// In mission 1, any car but an SUV is the wrong hit.
		Run ("shoot " + WaitForCar (tag => tag != "SUV"), "wait 1.9");
		Assert.Equal (2, Application.loadedLevel);
		string asked = Run ("wait 0.2");
		Assert.Equal (4, Application.loadedLevel);
		// The failed screen asks for both kinds of ad and brings back the menu music.
		Assert.Contains ("video", asked);
		Assert.Contains ("interstitial", asked);
		Assert.StartsWith ("MISSION FAILED", TextOf ("Heading"));
		Assert.Equal ("Mission 1", SpriteOf ("MissionImage"));
		Assert.Equal ("Destroy 1 SUV", TextOf ("MissionDetails"));
		Assert.Equal ("Song 1", Playing ("MusicManager"));

		Assert.Contains ("more apps", Run ("click ScriptManager moreAppsClicked"));
		Run ("click ScriptManager replayClicked|wait 0.1");
		Assert.Equal (2, Application.loadedLevel);

		// After a second wrong hit, the failed screen's mainMenuClicked goes straight to level 0.
		Run ("shoot " + WaitForCar (tag => tag != "SUV"), "wait 2.1|click ScriptManager mainMenuClicked");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void FreePlayCountsEveryHitAndAsksForAnAdAfterEightSeconds () {
		Run ("click ScriptManager PlayPressed|click ScriptManager ModeNextButtonPressed|wait 0.1");
		Assert.Equal ("0 CARS DESTROYED", TextOf ("KillCounter"));
		// The first second after a hit asks for no ad, and the next five seconds do.
		Assert.DoesNotContain ("interstitial", Run ("shoot " + WaitForCar (tag => true), "wait 1"));
		Assert.Equal ("1 CARS DESTROYED", TextOf ("KillCounter"));
		Assert.Contains ("interstitial", Run ("wait 5"));

		Assert.Contains ("video", Run ("click ScriptManager pauseClicked"));
		Assert.Equal (0, Time.timeScale);
		Assert.False (GameObject.Find ("Player").GetComponent<FPSController> ().enabled);
		Run ("click ScriptManager resumeClicked");
		Assert.Equal (1, Time.timeScale);
		Run ("click ScriptManager replayClicked|wait 0.1");
		Assert.Equal (5, Application.loadedLevel);
		// Free play's main menu button reaches level 0 in the frame of the click, without passing
		// through the loading scene.
		Run ("click ScriptManager mainMenuClicked");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void ChangeMusicMovesToTheNextSongAndWraps () {
		Run ("click MusicManager changeMusic");
		Assert.Equal ("Song 2", Playing ("MusicManager"));
		// There are three songs, so two more steps from Song 2 wrap back to Song 1.
		Run ("click MusicManager changeMusic|click MusicManager changeMusic");
		Assert.Equal ("Song 1", Playing ("MusicManager"));

		Run ("click MusicManager pauseMusic");
		Assert.Null (Playing ("MusicManager"));
		// Resuming plays the same song again.
		Run ("click MusicManager resumeMusic|wait 0.1");
		Assert.Equal ("Song 1", Playing ("MusicManager"));
	}
}
