/*
 * A single persistent component holds obstacle prefabs, looked up by the prefab's name. The
 * indexer returns null for unknown names, and the table is filled in Start, not Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleDictionary : MonoBehaviour
{
    private static ObstacleDictionary instance;

    public GameObject[] ObstaclePrefabs;

    public Dictionary<string, GameObject> ObstaclePrefabsDictionary;

    public static ObstacleDictionary Instance
    {
        get { return instance; }
    }

    public GameObject this[string name]
    {
        get
        {
            if (ObstaclePrefabsDictionary.ContainsKey(name))
            {
                return ObstaclePrefabsDictionary[name];
            }
            else
            {
                return null;
            }
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;

            GameObject.DontDestroyOnLoad(this);
            GameObject.DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // Only this duplicate component is removed; its GameObject remains.
            Destroy(this);
        }

    }

    // Use this for initialization
    void Start()
    {
        ObstaclePrefabsDictionary = new Dictionary<string, GameObject>();
        for (int i = 0, count = ObstaclePrefabs.Length; i < count; i++)
        {
            // If two prefabs share a name, the later one in the array wins.
            ObstaclePrefabsDictionary[ObstaclePrefabs[i].name] = ObstaclePrefabs[i];
        }
    }
}
