// Stand-in for the SWS waypoint asset: a plain replacement with only what the game calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SWS {

	/// <summary>
	/// A path: its waypoints are its children, in order.
	/// </summary>
	public class PathManager : MonoBehaviour {
	}

	/// <summary>
	/// Moves its object along pathContainer's waypoints at speed units per second of scaled time.
	/// At the last one it stops and sends endMessage to its object, as the path's end event does.
	/// </summary>
	public class splineMove : MonoBehaviour {
		public PathManager pathContainer;
		public float speed = 10;
		public string endMessage;
		List<Transform> waypoints;
		int next = -1;

		/// <summary>
		/// Puts the object on the first waypoint and heads for the next.
		/// </summary>
		public void StartMove () {
			waypoints = pathContainer.transform.Cast<Transform> ().ToList ();
			transform.position = waypoints [0].position;
			next = 1;
		}

		void Update () {
			if (next < 0) {
				return;
			}
			Vector3 way = waypoints [next].position - transform.position;
			float step = speed * Time.deltaTime;
			if (way.magnitude > step) {
				transform.position += way * (step / way.magnitude);
				return;
			}
			transform.position = waypoints [next].position;
			if (++next == waypoints.Count) {
				next = -1;
				gameObject.SendMessage (endMessage);
			}
		}
	}
}
