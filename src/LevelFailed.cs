/*
 * Fills the level-failed screen with the selected level's mission picture and text, resumes music
 * and shows ads. Its buttons lead to the main menu, more apps or a replay.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailed : MonoBehaviour {
	public Image missionImage;
	public Sprite[] missionSprite;
	public Text missionDetails;
	private int level;

	private void Start() {
		
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
		level = PlayerPrefs.GetInt ("levelSelected");
		// levelSelected counts from 1, so level 3 shows missionSprite[2].
		missionImage.sprite = missionSprite [level - 1];
		missionDetails.text = PlayerPrefs.GetString ("level" + level + "Details");
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showVideoAd ();
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
	}


	public void mainMenuClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
	
		Application.LoadLevel (0);
	}

	public void moreAppsClicked() { 
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
	
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showMoreApps ();
	}

	public void replayClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
	
		// A selected level of 0 replays scene 5; any other value loads scene 1.
		if(PlayerPrefs.GetInt("levelSelected") == 0){
			Application.LoadLevel(5);
		} else {
			Application.LoadLevel(1);
		}
			
	}
}
