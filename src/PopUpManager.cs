using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's popups: one with a heading and a message, and one that asks whether to quit.
/// </summary>
public class PopUpManager : MonoBehaviour {

	public GameObject popUp;
	public GameObject applicationQuitPopUp;

	public Text popUpHeadingText;
	public Text popUpMessageText;



	public void DisplayPopUp () {

		popUp.gameObject.SetActive (true);

	}

	public void displayApplicationQuitPopup () {

		applicationQuitPopUp.gameObject.SetActive (true);

	}

	public void ClosePopUpPressed () {

		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound();

		popUp.gameObject.SetActive (false);
		applicationQuitPopUp.gameObject.SetActive (false);

	}

	public void QuitApplicationPressed () {

		Application.Quit ();

	}
}
