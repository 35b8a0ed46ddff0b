/*
 * Sends a car along one of two spline paths picked at random in scene 2 or 5, zeroes its local
 * rotation every frame, and destroys it on request.
 */
using UnityEngine;
using SWS;

public class CarLogic : MonoBehaviour {
	private void Start() {

		if (Application.loadedLevel == 2) {
			// Random.Range with int arguments excludes the upper bound, so the path index is 0 or
			// 1.
			GetComponent<splineMove> ().pathContainer = GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().pathManagers [Random.Range (0, 2)];
			GetComponent<splineMove> ().StartMove ();
		} else if (Application.loadedLevel == 5) {
			GetComponent<splineMove> ().pathContainer = GameObject.Find ("ScriptManager").GetComponent<FreeplayLogic> ().pathManagers [Random.Range (0, 2)];
			GetComponent<splineMove>().StartMove();
		}

	}

	private void Update() {
		transform.localEulerAngles = new Vector3(0f, 0f, 0f);
	}

	public void DestroyCar() {
		Destroy(gameObject);
	}
}
