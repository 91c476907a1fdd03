using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Inactive pooled obstacles are kept as children of this object and are found again by name.
/// </summary>
public class ObstacleSequenceLogicListener : MonoBehaviour
{

    [System.Serializable]
    public class ObstacleSequence
    {
        public int Difficulty;

        public GameObject[] DesignObstaclePrefabs;
    }

    private Queue<GameObject> ActiveQueue = new Queue<GameObject>();

    private bool ActiveQueueProcessing;

    /// <summary>
    /// Static, so all listeners share one cached reference, fetched the first time it is needed.
    /// </summary>
    private static ObstacleDictionary obstaclePrefabDictionary;

    private GameObject sequencerObject;

    //the list of sequences
    public ObstacleSequence[] sequences;

    /// <summary>
    /// Parenting back to this transform is what puts an object in the pool, because pool lookups
    /// search only these children.
    /// </summary>
    public void ReturnToPool(GameObject target)
    {
        target.transform.parent = transform;
        target.transform.localPosition = Vector3.zero;

        if (target.activeSelf)
        {
            target.SetActive(false);
        }
    }

    private static ObstacleDictionary ObstaclePrefabDictionary
    {
        get
        {
            if (obstaclePrefabDictionary == null)
            {
                obstaclePrefabDictionary = ObstacleDictionary.Instance;
            }

            return obstaclePrefabDictionary;
        }
    }

    public GameObject SequencerObject
    {
        get
        {
            if (sequencerObject == null)
            {
                sequencerObject = gameObject;
            }
            return sequencerObject;
        }
    }

    /// <summary>
    /// This Method gets the pool objects that define the composition of the object from the objects in scene,
    /// This is achieved by getting the first level of children on the object and returning that array.
    /// </summary>
    /// <param name="ObstaclePrefab"></param>
    /// <returns>Pool Objects</returns>
    private List<GameObject> ExtractPoolObjectsFromObstaclePrefab(GameObject ObstaclePrefab)
    {
        return ChildcareHelper.ReturnFirstLevelOfChildren(ObstaclePrefab);
    }


    /// <summary>
    /// This Method checks if the pool already contains an object based on the string name,
    /// if the pool already contains the object it's returned otherwise it's instantiated from the dictionary.
    /// </summary>
    /// <param name="poolObjectName"></param>
    /// <returns>Pool Object</returns>
    private GameObject ExtractPoolObjectFromPool(string poolObjectName)
    {
        //search through the children on the pool and return the child object matching the string poolObjectName
        //if it's not inside the pool then it gets instantiated from the prefab dictionary.
        foreach (Transform child in transform)
        {
            if (child.name == poolObjectName)
            {
                // Detaching removes the child from the pool, so a later search cannot return it
                // again.
                child.parent = null;
                return child.gameObject;
            }
        }
        //if already in pool we're not here...
        GameObject prefabReference = ObstaclePrefabDictionary[poolObjectName];
        // On a pool miss, the name must be a key in ObstacleDictionary.
        GameObject instantiatedObject = (GameObject)GameObject.Instantiate(prefabReference);
        // Instantiate adds "(Clone)" to the name. Restoring the prefab name lets the object be
        // found by name once it is returned.
        instantiatedObject.name = prefabReference.name;
        // New instances start inactive, like pooled ones.
        instantiatedObject.SetActive(false);
        return instantiatedObject;
    }

    /// <summary>
    /// This method converts string names into prefab objects and the returns them in an array.
    /// </summary>
    /// <param name="poolObjectNames"></param>
    /// <returns></returns>
    private GameObject[] ExtractPoolObjectsFromPool(string[] poolObjectNames)
    {
        var answerObjects = new GameObject[poolObjectNames.Length];
        for (int i = 0; i < poolObjectNames.Length; i++)
        {
            answerObjects[i] = ExtractPoolObjectFromPool(poolObjectNames[i]);
        }

        return answerObjects;
    }


    /// <summary>
    /// This Method first looks for a random sequence in the list, 
    /// then the random sequence is enjected and a wrapper obstacle is returned,
    /// each Prefab inside the sequentially obstacle has it's objects returned as a GameObject[].
    /// </summary>
    /// <returns></returns>
    public GameObject[][] GetRandomObstacleSequenceFromPool()
    {
        // Null or empty sequences return null, so callers must check the result.
        if (sequences == null)
        {
            return null;
        }

        if (sequences.Length == 0)
        {
            return null;
        }

        var targetObstacle = GetRandomSequence();
        var targetWrapperObstacle = GetWrapperObstacleFromPool(targetObstacle);

        for (int x = 0; x < targetWrapperObstacle.Length; x++)
        {
            for (int y = 0; y < targetWrapperObstacle[x].Length; y++)
            {
                ActiveQueue.Enqueue(targetWrapperObstacle[x][y]);
            }
        }

        if (!ActiveQueueProcessing)
        {
            // The flag stops a second coroutine from starting while one is still draining the
            // queue.
            StartCoroutine(ActivateObjects());
        }
        return targetWrapperObstacle;
    }

    private IEnumerator ActivateObjects()
    {
        // StartCoroutine runs up to the first yield at once, so the flag is already set when
        // StartCoroutine returns.
        ActiveQueueProcessing = true;
        while (ActiveQueue.Count > 0)
        {
            GameObject target = ActiveQueue.Dequeue();
            // One object is shown per frame, so a large sequence is spread over several frames.
            target.SetActive(true);
            yield return null;
        }

        ActiveQueueProcessing = false;
        yield return null;
    }


    /// <summary>
    /// This Method takes a pooled sequence object,
    /// and queries from each of it's Prefabs the children (first level only because we don't need more).
    /// An Array of Objects is returned containing GameObject[] arrays which contain GameObjects.
    /// </summary>
    /// <param name="sequence"></param>
    /// <returns></returns>
    private GameObject[][] GetWrapperObstacleFromPool(ObstacleSequence sequence)
    {
        //there's a known count of prefabs inside of the wrapper prefabs array.
        var targetWrapperObstacle = new GameObject[sequence.DesignObstaclePrefabs.Length][];
        //for each prefab inside of that array we are going to extract a another array of prefabs
        for (int i = 0; i < sequence.DesignObstaclePrefabs.Length; i++)
        {
            //reference the GameObject inside the array
            GameObject targetObjectFromArray = sequence.DesignObstaclePrefabs[i];
            //we want to list of string names, and the transforms so that we may properly assign them ontop of the new objects
            var GameObjectNames = new List<string>();
            // Entry i of the result matches DesignObstaclePrefabs[i]. Its inner array follows the
            // order of that prefab's first-level children, whose names must be dictionary keys.
            var GameObjectTransforms = new List<Transform>();

            //for each of those prefabs that we want to extract, we will want it's first level of children
            foreach (Transform transformOfTargetObject in targetObjectFromArray.transform)
            {
                //extarct the name of the child and place it in the list
                GameObjectNames.Add(transformOfTargetObject.name);
                GameObjectTransforms.Add(transformOfTargetObject);
            }

            //get the active objects based on the strings inside of the list
            GameObject[] answer = ExtractPoolObjectsFromPool(GameObjectNames.ToArray());

            //no that we've gotten those strings lets copy what they had on the PLANNING SHEET, so that they'll be proper:
            for (int c = 0; c < answer.Length; c++)
            {
                // The child's local pose in the design prefab becomes the pooled object's world
                // pose. A child at local (0,0,5) lands at world (0,0,5) wherever the design prefab
                // sits.
                answer[c].transform.position = GameObjectTransforms[c].localPosition;
                answer[c].transform.rotation = GameObjectTransforms[c].localRotation;
            }

            targetWrapperObstacle[i] = answer;
        }

        return targetWrapperObstacle;
    }


    /// <summary>
    /// This Method finds a random sequence based on the number of sequence objects in the sequences array.
    /// </summary>
    /// <returns></returns>
    private ObstacleSequence GetRandomSequence()
    {
        // The integer Range excludes its maximum, so the index runs from 0 to Length-1 and every
        // sequence is equally likely. Difficulty plays no part here.
        return sequences[Random.Range(0, sequences.Length)];
    }
}
