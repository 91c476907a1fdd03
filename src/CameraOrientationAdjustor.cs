/*
 * Resets this object's rotation to identity once, when Start runs.
 */
using UnityEngine;

public class CameraOrientationAdjustor : MonoBehaviour {
	void Start () {
		transform.rotation = Quaternion.identity;
	}
}
