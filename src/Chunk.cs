/*
 * A Pipe whose entry and exit points are the world positions of the first children tagged "Entry"
 * and "Exit" under PipeGameObject. Each object and its transform is found on first access and
 * cached. Unity's null check on a destroyed cached object makes the lookup run again.
 */
using UnityEngine;
using AM;

public class Chunk : Pipe {
	
	private GameObject entryObject;

	private GameObject exitObject;

	private Transform entryObjectTransform;

	private Transform exitObjectTransform;
	
	public override Vector3 EntryPoint
	{
		get
		{ 
			// Read live, so a moving chunk reports current positions.
			return EntryObjectTransform.position;
		}
	}
	
	public override Vector3 ExitPoint
	{
		get
		{
			return ExitObjectTransform.position;
		}
	}

	public Transform EntryObjectTransform
	{
		get
		{
			if(entryObjectTransform == null)
				entryObjectTransform = EntryObject.transform;
			
			return entryObjectTransform;
		}
	}

	public Transform ExitObjectTransform
	{
		get
		{
			if(exitObjectTransform == null)
				exitObjectTransform = ExitObject.transform;
			
			return exitObjectTransform;
		}
	}

	public GameObject EntryObject
	{
		get
		{
			if(entryObject == null)
				entryObject = ChildcareHelper.ReturnFirstTaggedChildren(PipeGameObject, "Entry");
			
			return entryObject;
		}
	}

	public GameObject ExitObject
	{
		get
		{
			if(exitObject == null)
				exitObject = ChildcareHelper.ReturnFirstTaggedChildren(PipeGameObject, "Exit");
			
			return exitObject;
		}
	}
}
