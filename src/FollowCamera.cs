/*
 * Moves this object to its target's position plus offset after the frame's updates, and does
 * nothing while there is no target.
 */
using UnityEngine;

public class FollowCamera : ICamera {
	public Vector3 offset;

	void LateUpdate () {
		if (Target != null) {
			transform.position = Target.transform.position + offset;
		}
	}
}
