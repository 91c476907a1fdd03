/*
 * A camera behaviour that holds the object to aim at; FollowCamera builds on it.
 */
using UnityEngine;

public class ICamera : MonoBehaviour {
	public GameObject Target;
}
