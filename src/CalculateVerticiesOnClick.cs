/*
 * Counts mesh vertices on layer-0 objects and writes the total and the in-view count to a child
 * Text. A left click recounts when a ray from the third entry of Camera.allCameras hits this
 * object's collider, and Space recounts directly.
 */
using UnityEngine;

public class CalculateVerticiesOnClick : MonoBehaviour {

	private const int InitialVerticiesCount = 0;
	public Camera camera;

	void Update () {

		if (Input.GetMouseButtonDown (0))
		{		

			CheckRayCast (2);
		}

		if (Input.GetKeyDown (KeyCode.Space)) {

			CalculateVerticies();
		}
	}

	/// <summary>
	/// Checks the ray cast.
	/// </summary>
	/// <param name="cameraID">Camera I.</param>
	private void CheckRayCast(int cameraID)
	{
		// Index 2 needs at least three enabled cameras; every collider the ray passes is tested,
		// recounting once per matching hit.
		Ray RayCamera = Camera.allCameras [cameraID].ScreenPointToRay (Input.mousePosition);
		
		Debug.DrawRay (RayCamera.origin, RayCamera.direction);
		RaycastHit[] Hits = Physics.RaycastAll (RayCamera);
		foreach (RaycastHit Hit in Hits) {

			if(Hit.collider == collider )
				CalculateVerticies();
		}
	}

	/// <summary>
	/// Calculates the verticies.
	/// </summary>
	private void CalculateVerticies()
	{
		GameObject[] GameObjects = FindObjectsOfType<GameObject>();
		int VerticiesCount = InitialVerticiesCount;
		int RenderedVerticiesCount = InitialVerticiesCount;

		foreach(GameObject CurrentGameObject in GameObjects) {
			if(CurrentGameObject.layer == 0) {
				MeshFilter CurrentMeshFilter = CurrentGameObject.GetComponent<MeshFilter>();

				VerticiesCount += GetVerticiesCount(CurrentMeshFilter);
				// Objects without a MeshFilter add nothing, since both counters return 0 for null.
				RenderedVerticiesCount += GetVisibleVerticiesCount(CurrentMeshFilter);
			}
		}

		Text Text = GetComponentInChildren<Text> ();
		Text.Content = "Total: " + VerticiesCount + "Visible: " + RenderedVerticiesCount;
	}

	/// <summary>
	/// Gets the visible verticies count.
	/// </summary>
	/// <returns>The visible verticies count.</returns>
	/// <param name="filter">Filter.</param>
	private int GetVisibleVerticiesCount(MeshFilter filter)
	{
		if (filter == null) 
			return 0;
		
		int VerticiesCount = InitialVerticiesCount;
		
		foreach(Vector3 Vertex in filter.mesh.vertices) {
			// Visibility uses the inspector camera, not the ray camera. Each vertex goes to world
			// space, then viewport space, and counts when x and y lie in 0..1; depth is not
			// tested.
			Vector3 VertexPosition = camera.WorldToViewportPoint (filter.transform.TransformPoint (Vertex));
			
			if (VertexPosition.x > 1.0f || VertexPosition.x < 0.0f || 
				VertexPosition.y > 1.0f || VertexPosition.y < 0.0f) {
				continue;
			}

			VerticiesCount++;
		}

		return VerticiesCount;
	}

	/// <summary>
	/// Gets the verticies count.
	/// </summary>
	/// <returns>The verticies count.</returns>
	/// <param name="filter">Filter.</param>
	private int GetVerticiesCount(MeshFilter filter)
	{
		if (filter == null) 
			return 0;

		return filter.mesh.vertices.Length;

	}

	
}
