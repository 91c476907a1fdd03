/*
 * Keeps the first object of each name alive across scene loads and destroys any later object with
 * the same name.
 */
using UnityEngine;
using System.Collections.Generic;

public class Indestructible : MonoBehaviour {

	static HashSet<string> targets = new HashSet<string> ();

	void Start ()
	{
		DontDestroyOnLoad (this);
		if (targets.Add (name) == false) {
			Destroy(gameObject);
		}
	}
}
