/*
 * Hands its object to GameManager as the quit message, hides it, and hides it again 1.5 seconds
 * after each showing.
 */
using UnityEngine;
using System.Collections;

public class OverwriteAndDisableOnStart : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		GameManager.instance.QuitMessageHolder=gameObject;
		gameObject.SetActive(false);
	}
	
	void OnEnable()
	{
		StartCoroutine(Disable());
	}
	
	IEnumerator Disable()
	{
		yield return new WaitForSeconds(1.5f);
		gameObject.SetActive(false);
	}
}
