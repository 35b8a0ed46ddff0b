/*
 * Waits until scene 2 has fully streamed, restores normal time, then loads scene 5 or 2 by the
 * saved mode.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	private void Update() {

		if (Application.GetStreamProgressForLevel(2) == 1f) {
			Time.timeScale = 1f;

			if (PlayerPrefs.GetInt ("modeSelected") == 0) {
				//FreePlay
				Application.LoadLevel (5); //Freeplay
			} else {
				Application.LoadLevel (2); //story mode
			}
		}

	}
}
