/*
 * Lists gesture kinds: none, plus left and right lines and angles.
 */
using UnityEngine;

internal enum enGesture {
	enGesture_NONE,
	enGesture_LEFT_LINE,
	enGesture_RIGHT_LINE,
	enGesture_LEFT_ANGLE,
	enGesture_RIGHT_ANGLE,
}
