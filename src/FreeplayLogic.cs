/*
 * Runs free play. A car prefab picked at random spawns at the spawn point every 3 seconds.
 * ExplodeCar leaves an explosion, counts the kill and removes the car, and Update shows the count
 * each frame. One interstitial ad is requested 8 seconds after start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FreeplayLogic : MonoBehaviour {
	public GameObject player;
	public GameObject explosionPrefab;
	public GameObject[] carPrefabs;

	public GameObject spawnPoint;
	public SWS.PathManager[] pathManagers;



	[HideInInspector]
	 int carsKilled;

	public Text killCounter;


	void  Start () {
		StartCoroutine (MakeACar ());
		StartCoroutine ( showAd());
	
	}
	
	void  Update () {

		killCounter.text = "" + carsKilled+ " CARS DESTROYED";

	}



	public void ExplodeCar(GameObject car) {
		Instantiate(explosionPrefab, car.transform.position, Quaternion.identity);
		carsKilled ++;
		Destroy (car);
	}




	public IEnumerator MakeACar() {
		yield return new WaitForSeconds(3);
		// Random.Range with int bounds excludes the upper bound, so the index runs 0 to Length-1
		// and carPrefabs needs at least one entry.
		Instantiate(carPrefabs[Random.Range(0,carPrefabs.Length)], spawnPoint.transform.position, Quaternion.identity);
		
		// Starting itself again after each spawn keeps cars coming every 3 seconds for as long as
		// this component runs.
		StartCoroutine (MakeACar ());

	}

	private IEnumerator showAd() {
		yield return new WaitForSeconds(8);
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();

	}


}
