/*
 * Caches sprites and prefabs loaded from Resources, keyed by path, in one instance kept across
 * scene loads. Each asset is loaded on its first request and served from the dictionary after
 * that.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameResourceManager : SingletonMonoBehaviourFast<GameResourceManager>
{
    /// <summary>
    /// Public, so other code can read or clear the cache directly. Keys are the exact path strings
    /// passed in, so two spellings of one path are cached twice.
    /// </summary>
    public Dictionary<string, Sprite> resourcesList = new Dictionary<string, Sprite>();

    public Dictionary<string, GameObject> resourcesPrefabList = new Dictionary<string, GameObject>();

    protected override void Awake()
    {
        base.Awake();
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public Sprite GetResource(string filePath)
    {
        // A path with no asset stores null, and later calls return that cached null without
        // calling Resources.Load again.
        if (!resourcesList.ContainsKey(filePath))
        {
            resourcesList.Add(filePath, Resources.Load<Sprite>(filePath));
        }
        return resourcesList[filePath];
    }



    public GameObject GetResourcePrefab(string filePath)
    {
        // Same cache rule as GetResource, in a separate dictionary, so a sprite and a prefab at
        // one path do not collide.
        if (!resourcesPrefabList.ContainsKey(filePath))
        {
            resourcesPrefabList.Add(filePath, Resources.Load<GameObject>(filePath));
        }
        return resourcesPrefabList[filePath];
    }


}
