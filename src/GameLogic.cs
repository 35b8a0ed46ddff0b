using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Mission mode reads the chosen level, enables its child under levelsContainer, places the player
/// at its SpawnPoint and counts only hits on that level's car tag.
/// </summary>
public class GameLogic : MonoBehaviour {
	public GameObject player;
	public GameObject FPSMain;

	public float[] yAngles;


	public GameObject explosionPrefab;
	public GameObject[] carPrefabs;

	public GameObject spawnPoint;
	public SWS.PathManager[] pathManagers;


	public GameObject levelsContainer;
	GameObject currentLevelGameObject;
	GameObject carLevelGameObject;

	public int level;




	[HideInInspector]
	public int carsToKill;
	[HideInInspector]
	public int carsKilled;

	void  Start () {

		// levelSelected is set by StartMissionPressed in the menu. GetInt returns 0 for any absent
		// key.
		level = PlayerPrefs.GetInt ("levelSelected");
		carsToKill = PlayerPrefs.GetInt ("level" + level + "Target");


		// get the current level
		
		foreach (Transform child in levelsContainer.transform) {
			if (child.name == "Level_" + level) {
				
				child.gameObject.SetActive (true);
				currentLevelGameObject = child.gameObject;
				
			}
			
		}

		// get the spawn point for that level

		foreach (Transform child in currentLevelGameObject.transform) {
			if (child.name == "Cars") {
				
				carLevelGameObject = child.gameObject;
				
			}

			if (child.name == "SpawnPoint") {
				
				player.transform.localPosition = child.position;
				// Levels start at 1 but yAngles at 0, so level 3 uses yAngles[2]. Player and
				// FPSMain get the same angle so body and camera face one way.
				player.transform.localEulerAngles = new Vector3 (0,yAngles[level-1],0);
				FPSMain.transform.localEulerAngles  = new Vector3 (0,yAngles[level-1],0);
				
			}
			
		}



		

		StartCoroutine (MakeACar ());
	
	}
	
	void  Update () {

		// Check if player has won level
	
		if (carsKilled == carsToKill) {
			
			// A win needs the kill count to equal exactly the target read in Start.
			StartCoroutine (WinGame ());
			
		}

	
	}



	/// <summary>
	/// Destroy takes effect at the end of the frame, so CountKills can still read the car's tag.
	/// </summary>
	public void ExplodeCar(GameObject car) {
		Instantiate(explosionPrefab, car.transform.position, Quaternion.identity);
				CountKills(car);
				Destroy (car);
	}




	public IEnumerator MakeACar() {
		yield return new WaitForSeconds(3);
		// Cars spawn at the spawnPoint field. The level's SpawnPoint child only places the player.
		GameObject carToMake = Instantiate(carPrefabs[Random.Range(0,carPrefabs.Length)], spawnPoint.transform.position, Quaternion.identity) as GameObject;
		carToMake.transform.parent = carLevelGameObject.transform;
		
		StartCoroutine (MakeACar ());

	}




	/// <summary>
	/// Target tag per level: 1 and 3 SUV, 2 Truck, 4 Limo, 5 and 8 CopCar, 6 and 10 Saloon, 7 and 9
	/// Coupe. Any other tag starts LoseGame. A level outside 1–10 neither counts nor loses.
	/// </summary>
	public void CountKills(GameObject carGameObject) {
		// increase kill count dictated by the level and the car tag

		// first person shuv

		if (level ==  1) {

			if(carGameObject.tag == "SUV"){

				carsKilled ++;

			} else  {

				// you got the wrong car, youll have to restart the level

				StartCoroutine(LoseGame());

			}

		} 


		// second person truck

		else if(level ==2){

			if(carGameObject.tag == "Truck"){
				
							carsKilled ++;
				
						} else  {
				
				
							// you got the wrong car, youll have to restart the level
				
							StartCoroutine(LoseGame());
				
						}

		}

		// third person shuv

		else if (level == 3) {

			if(carGameObject.tag == "SUV"){
				
							carsKilled ++;
				
						} else  {
				
				
							// you got the wrong car, youll have to restart the level
				
							StartCoroutine(LoseGame());
				
						}

		}

		// fourth person limo

		else if (level == 4) {

			if(carGameObject.tag == "Limo"){
				
							carsKilled ++;
				
						} else  {
				
				
							// you got the wrong car, youll have to restart the level
				
							StartCoroutine(LoseGame());
				
						}

		}

		// fifth person cop car

		else if (level == 5) {

			if(carGameObject.tag == "CopCar"){
				
							carsKilled ++;
				
						} else  {
				
				
							// you got the wrong car, youll have to restart the level
				
							StartCoroutine(LoseGame());
				
						}

		}

		// sixth person saloon 1

		else if (level == 6) {


			if(carGameObject.tag == "Saloon"){
				
							carsKilled ++;
				
						} else  {
				
				
							// you got the wrong car, youll have to restart the level
				
							StartCoroutine(LoseGame());
				
						}
		}

		// 7th person coupe

		else if (level == 7) {

			if(carGameObject.tag == "Coupe"){
				
							carsKilled ++;
				
						} else  {
				
				
							// you got the wrong car, youll have to restart the level
				
							StartCoroutine(LoseGame());
				
						}
		}

		// 8th person cop car

		else if (level == 8) {

			if(carGameObject.tag == "CopCar"){
				
							carsKilled ++;
				
						} else  {
				
				
							// you got the wrong car, youll have to restart the level
				
							StartCoroutine(LoseGame());
				
						}
		}

		// 9th person coupe

		else if (level == 9) {

			if(carGameObject.tag == "Coupe"){
				
							carsKilled ++;
				
						} else  {
				
				
							// you got the wrong car, youll have to restart the level
				
							StartCoroutine(LoseGame());
				
						}
		}

		// 10th person saloon

		else if (level == 10) {

			if(carGameObject.tag == "Saloon"){
				
							carsKilled ++;
				
						} else  {
				
				
							// you got the wrong car, youll have to restart the level
				
							StartCoroutine(LoseGame());
				
						}
		}

	}

	/// <summary>
	/// After a 2 second delay that stops while paused, opens the next level and loads scene 3.
	/// </summary>
	public IEnumerator WinGame() {
		yield return new WaitForSeconds(2);
		
		PlayerPrefs.SetInt("level" + (level + 1) + "Locked", 0);
		PlayerPrefs.Save();
		Application.LoadLevel(3);
		
		
	}

	/// <summary>
	/// One wrong hit loses the level after 2 seconds, whatever the kill count.
	/// </summary>
	public IEnumerator LoseGame() {

		yield return new WaitForSeconds(2);

		Application.LoadLevel(4);


	}

}
