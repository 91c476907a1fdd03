/*
 * Empty MonoBehaviour base exposing virtual Move and CheckCollisions hooks for subclasses to
 * override.
 */
using UnityEngine;

public class ILamper : MonoBehaviour {

	protected virtual void Move()
	{

	}
	
	protected virtual void CheckCollisions()
	{
		
	}
	
	
}
