/*
 * Abstract base for a tunnel segment. It lazily finds and caches its obstacle spawn-point holder,
 * that holder's direct children and the first MeshRenderer in its hierarchy. From the renderer's
 * bounds it gives the segment's start, end and length along z. Subclasses supply EntryPoint and
 * ExitPoint.
 */
using System.Collections;
using System.Collections.Generic;
using DeLog;
using UnityEngine;

public abstract class Pipe : MonoBehaviour
{

    private GameObject obstacleSpawnPointsHolder = null;
    private List<GameObject> obstacleSpawnPoints = null;
    private GameObject pipeGameObject = null;
    private Transform pipeTransform = null;
    private MeshRenderer pipeMeshRenderer = null;

	private static readonly Vector3 DefaultPoint = new Vector3(float.MinValue,float.MinValue,float.MinValue); 

    public GameObject ObstacleSpawnPointsHolder
    {
        get
        {
            if (obstacleSpawnPointsHolder == null)
            {
                // Looked up through ChildcareHelper by the "ObstacleSpawnPoint" tag and cached
                // after the first call.
                obstacleSpawnPointsHolder = ChildcareHelper.ReturnFirstTaggedChildren(PipeGameObject, "ObstacleSpawnPoint");
            }
            return obstacleSpawnPointsHolder;
        }
    }

    public Queue<GameObject> ObstacleSpawnPoints
    {
        get
        {
            if (obstacleSpawnPoints == null)
            {
                obstacleSpawnPoints = ChildcareHelper.ReturnFirstLevelOfChildren(ObstacleSpawnPointsHolder);
            }
            // Each call returns a new queue over the cached list, so a caller can dequeue freely
            // without affecting the cache or other callers' queues.
            return new Queue<GameObject>(obstacleSpawnPoints);
        }
    }

    public GameObject PipeGameObject
    {
        get
        {
            if (pipeGameObject == null)
            {
                pipeGameObject = this.gameObject;
            }
            return pipeGameObject;
        }
    }

    public Transform PipeTransform
    {
        get
        {
            if (pipeTransform == null)
            {
                pipeTransform = this.transform;
            }

            return this.transform;
        }
    }

    public MeshRenderer PipeMeshRenderer
    {
        get
        {
            if (pipeMeshRenderer == null)
            {
                // GetComponentInChildren also checks this object itself and returns the first
                // match found.
                pipeMeshRenderer = this.GetComponentInChildren<MeshRenderer>();
            }

            return pipeMeshRenderer;
        }
    }

    public abstract Vector3 EntryPoint
    {
        get;
    }

    public abstract Vector3 ExitPoint
    {
        get;
    }

    public float GetPipeBeginZPosition () {
		// Bounds extents are half the world-space size: with the transform at z 10 and a size of
		// 4, begin is 8, end is 12 and GetPipeZSize returns 4.
		return PipeTransform.position.z - PipeMeshRenderer.bounds.extents.z;
	}
	
	public float GetPipeEndZPosition () {
		return PipeTransform.position.z + PipeMeshRenderer.bounds.extents.z;
	}
	
	public float GetPipeZSize () {
		return  PipeMeshRenderer.bounds.size.z;
	}

}
