// Stand-in for the Unity engine (namespace UnityEngine): a plain replacement, not the engine, with
// only the members that the game's scripts and the example call. Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		/// <summary>
		/// False when the object is null or destroyed.
		/// </summary>
		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			// This method, DestroyImmediate and DontDestroyOnLoad cast their argument to
			// GameObject, so a component throws InvalidCastException here; Unity accepts
			// components in all three.
			Engine.pendingDestroy.Add ((GameObject)obj);
		}

		public static void DestroyImmediate (Object obj) {
			Engine.Remove ((GameObject)obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}

		/// <summary>
		/// The rotation argument is ignored and the copy keeps the original's angles, whereas Unity
		/// applies the given rotation.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy (null);
			copy.name += "(Clone)";
			copy.transform.localPosition = position;
			return copy;
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return Engine.scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Unlike Unity, changing activity here calls no OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// A method that no behaviour has is skipped silently, whereas Unity's SendMessage logs an
		/// error by default when nothing receives it.
		/// </summary>
		public void SendMessage (string methodName) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ()) {
				Engine.Call (behaviour, methodName);
			}
		}

		/// <summary>
		/// Names are matched whole, so a path with slashes, which Unity's Find accepts, finds
		/// nothing here.
		/// </summary>
		public static GameObject Find (string name) {
			return Engine.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) {
			return Engine.scene.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>
		/// Copies the object with its children into the scene, each component a shallow copy.
		/// </summary>
		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject (name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component component in components.Where (c => c != transform)) {
				Component clone = component.Clone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			foreach (Transform child in transform) {
				child.gameObject.Copy (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal Component Clone () {
			return (Component)MemberwiseClone ();
		}
	}

	/// <summary>
	/// Position only adds up local positions: there is no rotation or scale in it.
	/// </summary>
	public sealed class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localEulerAngles = new Vector3 ((localEulerAngles.x + xAngle) % 360, (localEulerAngles.y + yAngle) % 360, (localEulerAngles.z + zAngle) % 360);
		}

		public IEnumerator GetEnumerator () {
			return children.ToList ().GetEnumerator ();
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				if (!value) {
					Disabled ();
				}
			}
		}

		internal virtual void Disabled () {
		}
	}

	/// <summary>
	/// Awake, Start, Update and OnDestroy are found by name, private ones too.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>
		/// Runs the routine to its first yield; Engine runs the rest.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.Step (this, routine);
		}
	}

	/// <summary>
	/// Waits in scaled time.
	/// </summary>
	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return (float)Math.Sqrt (x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString () {
			return FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {z:0.##})");
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion ();
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		/// <summary>
		/// From min up to but not including max.
		/// </summary>
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}
}
