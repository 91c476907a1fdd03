using UnityEngine;

public class OnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // realtimeSinceStartup ignores time scale, so this logs seconds since launch when the
        // scene starts.
        Debug.Log(Application.loadedLevelName + ": " + Time.realtimeSinceStartup);
	}
}
