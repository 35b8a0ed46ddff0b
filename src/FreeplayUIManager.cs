/*
 * Runs the free-play pause menu and scene exits. It reaches the player through the FreeplayLogic
 * on the same GameObject, and reaches the music, sound and ads managers by finding objects by
 * name. Pausing shows the canvas, disables the player's two controller components, sets
 * Time.timeScale to 0 and requests both an interstitial and a video ad. Resuming reverses this.
 * Replay and main menu set timeScale back to 1 before loading scene 1 or 0.
 */
using UnityEngine;

public class FreeplayUIManager : MonoBehaviour
{

	public GameObject pauseCanvas;



	// Use this for initialization
	void  Start ()
	{
		// pause the music here
		
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().pauseMusic ();
		

		
	}
	
	// Update is called once per frame
	void  Update ()
	{

		// The inactive-canvas check means Escape only pauses once; while the menu is up, further
		// presses request no more ads.
		if (Input.GetKeyDown (KeyCode.Escape) && pauseCanvas.gameObject.activeInHierarchy == false) {

			pauseCanvas.gameObject.SetActive (true);
			GetComponent<FreeplayLogic> ().player.GetComponent<FPSInputControllerMobile> ().enabled = false;
			GetComponent<FreeplayLogic> ().player.GetComponent<FPSController> ().enabled = false;
			// WaitForSeconds uses scaled time, so with timeScale at 0 the car-spawn coroutine in
			// FreeplayLogic waits too.
			Time.timeScale = 0;
			// show interstitial ad
			
			GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
			
			//show video ad
			
			GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showVideoAd ();
		}
	}
	
	/// <summary>
	/// Same steps as the Escape branch but without the canvas check, so each press requests the ads
	/// again.
	/// </summary>
	public void  pauseClicked ()
	{
		
		

		pauseCanvas.gameObject.SetActive (true);
		GetComponent<FreeplayLogic> ().player.GetComponent<FPSInputControllerMobile> ().enabled = false;
		GetComponent<FreeplayLogic> ().player.GetComponent<FPSController> ().enabled = false;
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
		
		
		GetComponent<FreeplayLogic> ().player.GetComponent<FPSInputControllerMobile> ().enabled = true;
		GetComponent<FreeplayLogic> ().player.GetComponent<FPSController> ().enabled = true;
		
		
		
	}
	
	public void  replayClicked ()
	{
		
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();
		
		
		// Time.timeScale is global and survives a scene load, so without this reset the reloaded
		// scene would start frozen.
		Time.timeScale = 1;
		Application.LoadLevel (1);
		
	}
	/// <summary>
	/// MusicManager persists across loads and Start disabled its AudioSource, so it is re-enabled
	/// here before leaving for scene 0.
	/// </summary>
	public void  mainMenuClicked ()
	{
		
		//resume music
		
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();

		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();
		
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}



}
