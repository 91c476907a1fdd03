using UnityEngine;

public class SetRenderQueue : MonoBehaviour {

	public int renderQueue;
	
	void Awake(){
	    // Reading .material gives this renderer its own material copy, so only this object's queue
	    // changes.
	    gameObject.renderer.material.renderQueue = renderQueue;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
