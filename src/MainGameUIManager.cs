/*
 * Runs the mission pause menu and kill display, working like the free-play menu but through the
 * GameLogic on the same GameObject. Each frame it shows the kill count against the target from
 * GameLogic. Escape (only while the pause canvas is hidden) or the pause button shows the canvas,
 * disables both player controllers, sets timeScale to 0 and requests interstitial and video ads.
 * Resume reverses this, and replay and main menu reset timeScale before loading scene 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameUIManager : MonoBehaviour
{

	public GameObject pauseCanvas;

	public Text killCounter;


	// Use this for initialization
	void  Start ()
	{
		// pause the music here
		
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().pauseMusic ();
		
				
				
		
	}
	
	// Update is called once per frame
	void  Update ()
	{


		// Read fresh every frame, so a kill counted in GameLogic shows at once; for example 3
		// kills of a 5-car target reads "3/5 SNIPED".
		killCounter.text = ""+GetComponent<GameLogic>().carsKilled + "/" + GetComponent<GameLogic>().carsToKill + " SNIPED";


		if (Input.GetKeyDown (KeyCode.Escape) && pauseCanvas.gameObject.activeInHierarchy == false) {

			pauseCanvas.gameObject.SetActive (true);
			GetComponent<GameLogic> ().player.GetComponent<FPSInputControllerMobile> ().enabled = false;
			GetComponent<GameLogic> ().player.GetComponent<FPSController> ().enabled = false;
			// Freezing scaled time also holds GameLogic's spawn coroutine and the 2-second WinGame
			// and LoseGame delays until resume.
			Time.timeScale = 0;
			// show interstitial ad
			
			GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
			
			//show video ad
			
			GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showVideoAd ();
		}
	}
	
	/// <summary>
	/// Unlike the Escape branch, there is no visibility check here, so repeated presses request the
	/// ads again.
	/// </summary>
	public void  pauseClicked ()
	{
		
		
		
		pauseCanvas.gameObject.SetActive (true);
		GetComponent<GameLogic> ().player.GetComponent<FPSInputControllerMobile> ().enabled = false;
		GetComponent<GameLogic> ().player.GetComponent<FPSController> ().enabled = false;
		Time.timeScale = 0;
		// show interstitial ad
		
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
		
		//show video ad
		
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showVideoAd ();
		
	}
	
	public void  resumeClicked ()
	{
		
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();
		
		pauseCanvas.gameObject.SetActive (false);
		Time.timeScale = 1;
		
		
		GetComponent<GameLogic> ().player.GetComponent<FPSInputControllerMobile> ().enabled = true;
		GetComponent<GameLogic> ().player.GetComponent<FPSController> ().enabled = true;
		
		
		
	}
	
	public void  replayClicked ()
	{
		
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();
		
		
		// timeScale persists across scene loads, so it is reset first or the new scene would start
		// paused.
		Time.timeScale = 1;
		// Reloads scene 1 without touching "levelSelected", so GameLogic.Start reads the same
		// level again.
		Application.LoadLevel (1);
		
	}
	public void  mainMenuClicked ()
	{
		
		//resume music
		
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
		
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();
		
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}


}
