/*
 * Names nine screen regions, implicitly numbered 0 for Top through 8 for BottomRight.
 */
using UnityEngine;

public enum TouchPosition {

	Top,
	Middle,
	Bottom,
	TopLeft,
	TopRight,
	MiddleLeft,
	MiddleRight,
	BottomLeft,
	BottomRight


}
