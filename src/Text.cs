/*
 * Exposes the text of the TextMesh on the same object as Content; RequireComponent makes Unity add
 * a TextMesh with this script.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class Text : MonoBehaviour {
	public string Content {
		get { return GetComponent<TextMesh>().text; }
		set { GetComponent<TextMesh>().text = value; }
	}
}
