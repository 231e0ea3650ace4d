/*
 * Loads assets from Unity Resources folders, either directly by folder and name or into two caches
 * keyed by asset name. One cache holds prefabs, filled by Load and read by Get. The other holds
 * sprites, filled by LoadAtles and read by GetAtles.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager : MonoSingleton<ResourceManager> {
    Dictionary<string, GameObject> _cache = new Dictionary<string, GameObject> ();
    Dictionary<string, Sprite> _cacheAtles = new Dictionary<string, Sprite>();

    public ResourceManager () {

    }
    
    public Sprite GetSpriteRes (string folder, string spriteName) {
        // Joins folder and name with a slash, so folder Character/Man/X and name b1_d1 give
        // Character/Man/X/b1_d1. The result is returned directly and not cached.
        string path = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}/{1}"
            , folder
            , spriteName
        ).ToString();
        Sprite sprite = Resources.Load<Sprite>(path);
        return sprite;
    }

    public GameObject GetPrefabRes (string folder, string prefabName) {
        string path = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}/{1}"
            , folder
            , prefabName
        ).ToString();
        GameObject prefab = Resources.Load(path) as GameObject;
        return prefab;
    }

    /// <summary>
    /// Caches each asset in the folder under its object name. A later asset with the same name
    /// replaces the earlier entry.
    /// </summary>
    public void Load (string subfolder) {
        Object[] res = Resources.LoadAll(subfolder);
        for (int i = 0; i < res.Length; i++) {
            GameObject go = res[i] as GameObject;
            _cache [go.name] = go;
        }
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a name that was never loaded or was
    /// already removed.
    /// </summary>
    public GameObject Get (string key) {
        return _cache [key];
    }

    public void Remove (params string[] keys) {
        // Names that are not in the cache are skipped without error.
        for (int i = 0; i < keys.Length; i++) {
            string key = keys [i];
            _cache.Remove (key);
        }
    }

    /// <summary>
    /// Empties only the prefab cache; cached sprites stay until RemoveAtles removes them.
    /// </summary>
    public void RemoveAll () {
        _cache.Clear ();
    }

    /* atles */
    public void LoadAtles (string subfolder) {
        Sprite[] res = Resources.LoadAll<Sprite> (subfolder);
        for (int i = 0; i < res.Length; i++) {
            Sprite go = res [i] as Sprite;
            _cacheAtles [go.name] = go;
        }
    }
    
    public Sprite GetAtles (string key) {
        return _cacheAtles [key];
    }
    
    public void RemoveAtles (params string[] keys) {
        for (int i = 0; i < keys.Length; i++) {
            string key = keys [i];
            _cacheAtles.Remove (key);
        }
    }

    /* atles */
}
