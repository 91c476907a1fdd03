using UnityEngine;
using System.Collections.Generic;

public class Indestructible : MonoBehaviour {

	static HashSet<string> targets = new HashSet<string> ();

	void Start ()
	{
		DontDestroyOnLoad (this);
		bool duplicateOrNot = targets.Add (name);
		if (duplicateOrNot == false) {
			Destroy(gameObject);
		}
	}
}
