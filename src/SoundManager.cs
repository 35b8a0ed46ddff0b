/*
 * Keeps one click-sound player alive across scenes, with the same first-instance-wins pattern as
 * MusicManager.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {


	public AudioClip soundToPlay;


	private static SoundManager instance = null;
	
	
	
	void Awake(){
		
		if(instance){
			
			DestroyImmediate(this.gameObject);
			
		} else {
			
			DontDestroyOnLoad(gameObject);
			
			instance = this;
			
		}
		
		
		
		
		
	}



	void  Start ()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void  Update ()
	{
		
		
		
	}
	
	
	void OnDestroy() {
		
		if(instance == this) instance = null;
		
	}

	/// <summary>
	/// Play restarts the clip if it is already sounding, so rapid clicks cut each other off.
	/// </summary>
	public void playSound () {


		GetComponent<AudioSource> ().clip = soundToPlay;
		GetComponent<AudioSource> ().Play ();

	}


}
