/*
 * Keeps a single game object alive across scene loads and, on the first run only, seeds
 * PlayerPrefs with lock flags, mission texts and destroy targets for ten levels. Awake enforces
 * the single instance before Start writes defaults. OnDestroy clears the static slot so a later
 * copy can take over.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour {
private static GlobalGameObject instance = null;

	private void Awake() {

		// A copy that arrives with a newly loaded scene is destroyed at once, so its Start never
		// runs the setup again.
		if (instance) {
			DestroyImmediate(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}

	private void Start() {

		// The marker key shows that defaults were already written, so saved progress is left
		// untouched once it exists.
		if (PlayerPrefs.HasKey ("settingsDone12213")) {
		
		} else {
		
		PlayerPrefs.SetInt ("settingsDone12213", 2000);
			
			// Only level 1 starts unlocked: it gets 0, while levels 2 to 10 get 1.
			PlayerPrefs.SetInt ("level1Locked", 0);
			PlayerPrefs.SetInt ("level2Locked", 1);
			PlayerPrefs.SetInt ("level3Locked", 1);
			PlayerPrefs.SetInt ("level4Locked", 1);
			PlayerPrefs.SetInt ("level5Locked", 1);
			PlayerPrefs.SetInt ("level6Locked", 1);
			PlayerPrefs.SetInt ("level7Locked", 1);
			PlayerPrefs.SetInt ("level8Locked", 1);
			PlayerPrefs.SetInt ("level9Locked", 1);
			PlayerPrefs.SetInt ("level10Locked", 1);
			
			
			PlayerPrefs.SetString ("level1Details", "Destroy 1 SUV");
			PlayerPrefs.SetString ("level2Details", "Destroy 2 Trucks");
			PlayerPrefs.SetString ("level3Details", "Destroy 3 SUVs");
			PlayerPrefs.SetString ("level4Details", "Destroy 4 Limosines");
			PlayerPrefs.SetString ("level5Details", "Destroy 5 Cop Cars");
			PlayerPrefs.SetString ("level6Details", "Destroy 3 Saloons");
			PlayerPrefs.SetString ("level7Details", "Destroy 5 Coupes");
			PlayerPrefs.SetString ("level8Details", "Destroy 6 Cop Cars");
			PlayerPrefs.SetString ("level9Details", "Destroy 7 Coupes");
			PlayerPrefs.SetString ("level10Details", "Destroy 8 Saloons");
			
			PlayerPrefs.SetInt ("level1Target", 1);
			PlayerPrefs.SetInt ("level2Target", 2);
			PlayerPrefs.SetInt ("level3Target", 3);
			PlayerPrefs.SetInt ("level4Target", 4);
			PlayerPrefs.SetInt ("level5Target", 5);
			PlayerPrefs.SetInt ("level6Target", 3);
			PlayerPrefs.SetInt ("level7Target", 5);
			PlayerPrefs.SetInt ("level8Target", 6);
			PlayerPrefs.SetInt ("level9Target", 7);
			PlayerPrefs.SetInt ("level10Target", 8);
			
			PlayerPrefs.Save ();
		}

		
		DontDestroyOnLoad(gameObject);
	}

	private void OnDestroy() {
		if (instance == this) {
			instance = null;
		}
	}
}
