/*
 * Singleton component holding a screen texture and a saving flag.
 */
using UnityEngine;

public class SaveGameManager : MonoSingleton<SaveGameManager> {
    private Texture2D mScreenImage;
    private bool mSaving;

    public SaveGameManager() {

    }

    
}
