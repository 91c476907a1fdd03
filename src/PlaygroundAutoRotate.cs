using UnityEngine;

public class PlaygroundAutoRotate : MonoBehaviour
{
	private Transform thisTransform;
	public float rotationSpeed=10;

	// Use this for initialization
	void Start ()
	{
		thisTransform=transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Orbits the world origin around world up at rotationSpeed degrees per second. At 10, one
		// full turn takes 36 seconds at any frame rate.
		thisTransform.RotateAround(Vector3.zero, Vector3.up, rotationSpeed*Time.deltaTime);
	}
}
