/*
 * Moves between three panels by hiding one and showing another. It saves the player's choices to
 * PlayerPrefs before loading scene 1: "modeSelected" always, and for mode 1 also "levelSelected".
 * Arrow presses step mode (0 to 1) and level (1 to 10). Update re-derives which arrows are visible
 * each frame, and that keeps both values in range. Level text and locks come from the PlayerPrefs
 * keys "levelNDetails" and "levelNLocked". Sound, ads and popups are reached through objects found
 * by name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu flow: main menu, then mode select, then level select for missions.
/// </summary>
public class MainMenuUIManager : MonoBehaviour {


	public GameObject mainMenu;
	public GameObject selectLevel;
	public GameObject selectMode;



	public Text missionObjectiveText;
	public Image missionImage;
	public Sprite[] missionSprite;
	/// <summary>
	/// Shown when the current level's Locked key is 1 and hidden when it is 0; any other stored
	/// value leaves it as it was.
	/// </summary>
	public GameObject lockImage;

	public GameObject nextArrow;
	public GameObject previousArrow;
	/// <summary>
	/// Selected level, 1 to 10. It indexes missionSprite as level-1 and builds keys such as
	/// "level3Locked".
	/// </summary>
	int level = 1;
	/// <summary>
	/// 0 or 1 in use; it indexes modeSprite directly, so modeSprite needs at least two entries.
	/// </summary>
	int mode;


	public Image modeImage;
	public Sprite[] modeSprite;
	public GameObject modeNextArrow;
	public GameObject modePreviousArrow;





	/// <summary>
	/// Only activates the main menu; the mode and level panels keep whatever active state the scene
	/// gave them.
	/// </summary>
	void Start () {

		mainMenu.gameObject.SetActive (true);

	}

	void  Update ()
	{

		// The quit popup is offered only while the main menu is active; Escape does nothing here
		// on the other panels.
		if (Input.GetKeyDown (KeyCode.Escape) && mainMenu.activeInHierarchy == true) {
			GameObject.Find ("PopupManager").GetComponent<PopUpManager>().displayApplicationQuitPopup();
		}



		// Arrows are shown or hidden every frame from level and mode. Hiding the arrow at each end
		// is what keeps the unchecked ++ and -- in range.
		ModeArrow ();
		LevelArrow ();

		
	}
	
	
	public void  MoreGamesPressed ()
	{
		
		//play sound
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();
		
		

		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager>().showMoreApps();


		
		
	}
	public void  AppOfTheDayPressed ()
	{
		
		//play sound
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();
		
		//app of the day is video ad in this case,
		
		if (GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager>()._isChartboostHasRewardedVideo() || GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager>().isLeadboltVideoAvailable() || GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager>().isUnityAdsVideoAvailable()) {
			
			
			
			// Any one of the three availability checks being true is enough to request a video ad.
			GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager>().showVideoAd();
			
			
			
			
			
		} else {
			
			
			// With no video ready, an interstitial is requested and the popup is opened, then its
			// heading and message are overwritten.
			GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
			
			//display a popup saying video not available
			
			
			GameObject.Find ("PopupManager").GetComponent<PopUpManager>().DisplayPopUp();
			
			GameObject.Find ("PopupManager").GetComponent<PopUpManager>().popUpHeadingText.text = "Sorry";
			
			
			GameObject.Find ("PopupManager").GetComponent<PopUpManager>().popUpMessageText.text = "No Game Available. Please try again later!";
			
			
			
			
		}
		
		
		
		
		
	}
	public void RateUsPressed ()
	{
		
		//play sound
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();
		
		
		//chartboost rateus
		
		
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showRateUs();

		
		
	}

	/// <summary>
	/// Hiding the main menu here also stops Escape from raising the quit popup, since Update checks
	/// that panel.
	/// </summary>
	public void PlayPressed () {

		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();
		mainMenu.gameObject.SetActive (false);
		selectMode.gameObject.SetActive (true);

		// show interstitial ad
		
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
			
	}



	public void ModeNextArrowPressed () {

		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();

				
					// No bound check here. mode stays in 0..1 only because ModeArrow hides next
					// at 1 and previous at 0.
					mode ++;
		
					modeImage.sprite = modeSprite[mode];
				


		
	}

	public void ModePreviousArrowPressed () {
	
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();

		// Stays at 0 or above only because ModeArrow hides the previous arrow when mode is 0.
		mode --;

		modeImage.sprite = modeSprite[mode];


	}

	public void ModeNextButtonPressed () {

		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();

						
						// Saved and flushed to disk before any scene load, so the stored value is
						// current when scene 1 starts.
						PlayerPrefs.SetInt ("modeSelected", mode);
						PlayerPrefs.Save ();
		
						// Mode 0 loads scene 1 without choosing a level, so "levelSelected" keeps
						// whatever value was last saved.
						if (mode == 0) {
							
							Application.LoadLevel (1);
							
						}

						if (mode == 1) {
						
						
							selectMode.gameObject.SetActive (false);
							selectLevel.gameObject.SetActive (true);
						


						} 


	}

	public void ModeBackButtonPressed () {

		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();

		selectMode.gameObject.SetActive (false);
		mainMenu.gameObject.SetActive (true);

			}





	
	public void NextArrowPressed () {

		// LevelArrow hides the arrows at 1 and 10, so level stays in 1..10 and missionSprite needs
		// 10 entries.
		level ++;

		// Sprites are zero-based while levels start at 1, so level 3 shows missionSprite[2].
		missionImage.sprite = missionSprite [level-1];


		
		missionObjectiveText.text = PlayerPrefs.GetString("level" + level+ "Details");

		// PlayerPrefs.GetInt returns 0 for a missing key, so a level with no stored Locked value
		// counts as unlocked.
		if (PlayerPrefs.GetInt("level" + level + "Locked") == 0) {

			lockImage.gameObject.SetActive(false);


		}else if(PlayerPrefs.GetInt("level" + level+ "Locked") == 1 ){

			lockImage.gameObject.SetActive(true);
			

					}



	}

	/// <summary>
	/// Mirrors NextArrowPressed; LevelArrow hides the previous arrow at level 1, so level never
	/// reaches 0 and missionSprite[-1].
	/// </summary>
	public void PreviousArrowPressed () {

		level --;

		missionImage.sprite = missionSprite [level-1];
		missionObjectiveText.text = PlayerPrefs.GetString("level" + level+ "Details");

		if (PlayerPrefs.GetInt("level" + level + "Locked") == 0) {

			lockImage.gameObject.SetActive(false);

		}else if(PlayerPrefs.GetInt("level" + level+ "Locked") == 1 ){

			lockImage.gameObject.SetActive(true);
			
			
		}




	}


	/// <summary>
	/// Only a level whose Locked value is 0 (or absent) is saved and loaded. A value of 1 shows the
	/// locked popup, and any other value does nothing after the click sound.
	/// </summary>
	public void StartMissionPressed () {

		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();

		if (PlayerPrefs.GetInt("level" + level + "Locked") == 0) {

			// GameLogic.Start reads this key to pick which Level_N child to activate and how many
			// kills to require.
			PlayerPrefs.SetInt("levelSelected" ,level);

			PlayerPrefs.Save();
			
			Application.LoadLevel(1);

		} else if(PlayerPrefs.GetInt("level" + level+ "Locked") == 1 ){

			GameObject.Find ("PopupManager").GetComponent<PopUpManager>().DisplayPopUp();
			
			
			GameObject.Find ("PopupManager").GetComponent<PopUpManager>().popUpHeadingText.text = "LOCKED";
			
			
			GameObject.Find ("PopupManager").GetComponent<PopUpManager>().popUpMessageText.text = "To play this level, please complete the previous levels";

		}






	}




	/// <summary>
	/// level keeps its value, so reopening level select resumes at the same mission.
	/// </summary>
	public void SelectLevelBackButtonPressed () {

		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();

		selectLevel.gameObject.SetActive (false);
		selectMode.gameObject.SetActive (true);

	}






	/// <summary>
	/// Values of mode other than 0 and 1 change neither arrow.
	/// </summary>
	public void ModeArrow () {
	
		if (mode == 0) {
			
			modePreviousArrow.gameObject.SetActive (false);
			modeNextArrow.gameObject.SetActive (true);
			
		}
		
		if (mode == 1) {
			
			modeNextArrow.gameObject.SetActive (false);
			modePreviousArrow.gameObject.SetActive (true);
		}
		


	}

	/// <summary>
	/// Level 1 hides previous, levels 2 to 9 show both, and level 10 hides next; for example, level
	/// 5 shows both arrows.
	/// </summary>
	public void LevelArrow () {

		if (level == 1) {

			previousArrow.gameObject.SetActive (false);
			nextArrow.gameObject.SetActive (true);

		}



		if (level > 1 && level < 10) {
			
			previousArrow.gameObject.SetActive (true);
			nextArrow.gameObject.SetActive (true);
			
		}



		if (level == 10) {
			
			previousArrow.gameObject.SetActive (true);
			nextArrow.gameObject.SetActive (false);
			
		}
	




	}










}
