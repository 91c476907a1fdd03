/*
 * Instantiates each prefab in the inspector array once at start. LoadAsFolder instead instantiates
 * every GameObject found in Resources under the target path.
 */
using UnityEngine;

public class LoadPrefab : MonoBehaviour {

	public string target;
	public GameObject[] prefabs;

	// Use this for initialization
	void Start () {
		LoadIndividuals ();
	}

	void LoadIndividuals(){
		for (int i = 0, c = prefabs.Length; i < c; i++) {
			Instantiate(prefabs[i]);
		} 			

	}
	void LoadAsFolder(){

		GameObject[] gamePrefabs = Resources.LoadAll<GameObject>(target);

		for (int i = 0, c = gamePrefabs.Length; i < c; i++) {
			Instantiate(gamePrefabs[i]);
		} 		
	}
}
