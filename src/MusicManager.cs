/*
 * Keeps one music player alive across scene loads. The first instance to wake is marked
 * DontDestroyOnLoad and stored in the static field, and later copies destroy their own GameObject.
 * Update plays songs[currentSong] whenever the AudioSource stops, so one song repeats until
 * changeMusic advances it with wraparound.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

public AudioClip[] songs;
public int currentSong;



private static MusicManager instance = null;
	
	
	
	void Awake(){
		
		if(instance){
			
			// Removes the copy that arrives when a scene containing another MusicManager loads, so
			// only one keeps playing.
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
		
		if (!GetComponent<AudioSource> ().isPlaying) {


			// The modulo keeps the index in range if currentSong was set too high; 5 with 3 songs
			// gives 2.
			currentSong = currentSong % songs.Length;

			GetComponent<AudioSource>().clip = songs[currentSong];
			GetComponent<AudioSource>().Play();
	
		}
		
	}
	
	
	void OnDestroy() {
		
		// Only the registered instance clears the field, so destroying a duplicate does not unset
		// the survivor.
		if(instance == this) instance = null;
		
	}




	public void pauseMusic (){

		gameObject.GetComponent<AudioSource>().enabled = false;

	}


	public void resumeMusic (){
		
		gameObject.GetComponent<AudioSource>().enabled = true;
		
	}

	public void changeMusic(){
		
		
		
		GetComponent<AudioSource> ().Stop ();
		
		
		
				// With 3 songs, index 2 wraps to 0 and indexes 0 and 1 step up by one.
				if (currentSong < songs.Length - 1) {
		
					currentSong ++;
		
				} else {
		
					currentSong = 0;
		
				}


 		GetComponent<AudioSource> ().clip = songs [currentSong];
 		GetComponent<AudioSource> ().Play ();
		
		
		
		
	
		
		
		
	}
	
	
}
