/*
 * Spins its object 2 degrees per frame about the local z axis for limo wheels, and about x
 * otherwise.
 */
using UnityEngine;

public class WheelRotate : MonoBehaviour {

	public bool limoWheels;





	void Start () {
	
	}
	
	void Update () {


		if (limoWheels) {
			transform.Rotate(0,0,2);
		
				} else {
		
					transform.Rotate(2,0,0);
		}
	}
}
