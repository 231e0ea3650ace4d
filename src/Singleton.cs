/*
 * Provides one shared component of type T, created on demand. Instance returns the cached
 * reference if set, otherwise searches the scene, otherwise adds T to a GameObject named after the
 * type, making that object if none exists. OnApplicationQuit clears the reference. SetParent moves
 * this object under a named parent, creating the parent if needed.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    public static T Instance {
        get {
            if(Singleton<T>._instance == null) {
                Singleton<T>._instance = (T)FindObjectOfType(typeof(T));

                if(Singleton<T>._instance == null) {
                    string typeName = typeof(T).ToString();
                    GameObject GO = GameObject.Find(typeName);
                    if(GO == null) {
                        GO = new GameObject();
                        GO.name = typeName;
                    }
                    Singleton<T>._instance = GO.AddComponent<T>();
                }
            }
            return Singleton<T>._instance;
        }
    }

    public virtual void OnApplicationQuit() {
        Singleton<T>._instance = null;
    }

    protected void SetParent(string parentGOName) {
        if(parentGOName != null) {
            GameObject GO = GameObject.Find(parentGOName);
            if(GO == null) {
                GO = new GameObject();
                GO.name = parentGOName;
            }
            transform.parent = GO.transform;
        }
    }

    private static T _instance;
}
