// Stand-in for the FastPool object pool plugin: one pool a prefab, reusing deactivated copies.
using System.Collections.Generic;
using UnityEngine;

public interface IFastPoolItem
{
    void OnFastInstantiate();
    void OnFastDestroy();
}

public class FastPool
{
    readonly GameObject prefab;
    readonly List<GameObject> idle = new List<GameObject>();
    readonly HashSet<GameObject> mine = new HashSet<GameObject>();

    public FastPool(GameObject prefab) { this.prefab = prefab; }

    public GameObject FastInstantiate(Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject go = null;
        while (idle.Count > 0 && go == null) { go = idle[idle.Count - 1]; idle.RemoveAt(idle.Count - 1); }
        if (go == null) { mine.RemoveWhere(g => g == null); go = (GameObject)Object.Instantiate(prefab, position, rotation); mine.Add(go); }
        go.transform.SetParent(parent);
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);
        foreach (var c in go.GetComponents<Component>()) (c as IFastPoolItem)?.OnFastInstantiate();
        return go;
    }

    // A copy of this pool is deactivated for reuse; any other object is destroyed (false).
    public bool FastDestroy(GameObject sceneObject)
    {
        if (sceneObject == null) return false;
        if (!mine.Contains(sceneObject)) { Object.Destroy(sceneObject); return false; }
        if (idle.Contains(sceneObject)) return true;
        foreach (var c in sceneObject.GetComponents<Component>()) (c as IFastPoolItem)?.OnFastDestroy();
        sceneObject.SetActive(false);
        idle.Add(sceneObject);
        return true;
    }
}

public class FastPoolManager : MonoBehaviour
{
    static readonly Dictionary<GameObject, FastPool> pools = new Dictionary<GameObject, FastPool>();

    static FastPoolManager() => EngineHost.OnReset += pools.Clear;

    public static FastPool GetPool(GameObject prefab, bool createIfNotExists)
    {
        if (!pools.TryGetValue(prefab, out var pool) && createIfNotExists) pools[prefab] = pool = new FastPool(prefab);
        return pool;
    }
}
