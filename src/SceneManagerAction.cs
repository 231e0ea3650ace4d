using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class SceneManager
{
    /// <summary>
    /// Carries out one queued action on the scene stack. The new scene's name is pushed before it
    /// loads, so lastScene() is that scene while it starts; mIsLoading is cleared at the end so the
    /// next queued action can run.
    /// </summary>
    IEnumerator actionProcess(ACTION action)
    {
        string sceneName = mNextSceneName;
        Dictionary<string, object> datas = mNextData;

        switch(action)
        {
            case ACTION.ACTION_BACKKEY:
            {
                Scene scene = lastScene();
                if(scene != null)
                {
                    // The last scene with no layer open exits instead of popping.
                    if(mSceneManager.Count == 1 && scene.getLayerCount() == 0)
                    {
                        if(onExit != null)
                            onExit();
                    }
                    else
                    {
                        scene.onBackPressed();
                    }
                }
                break;
            }
            case ACTION.ACTION_PUSH:
            {
                // The shown scene is destroyed and its name stays on the stack, so a return loads it
                // again and its Start runs afresh.
                GameObject current = null;
                if(mSceneManager.Count > 0)
                    current = GameObject.Find(mSceneManager.Peek());
                mSceneManager.Push(sceneName);
                yield return StartCoroutine(pushSceneForCoroutine(current, sceneName, TYPE_DESTROY, datas));
                break;
            }
            case ACTION.ACTION_PUSHFORADD:
            {
                // The shown scene is kept hidden in mSceneTemp, and a return reactivates it.
                GameObject current = null;
                if(mSceneManager.Count > 0)
                {
                    current = GameObject.Find(mSceneManager.Peek());
                    if(current != null)
                        mSceneTemp[mSceneManager.Peek()] = current;
                }
                mSceneManager.Push(sceneName);
                yield return StartCoroutine(pushSceneForCoroutine(current, sceneName, TYPE_INACTIVE, datas));
                break;
            }
            case ACTION.ACTION_REPLACE:
            {
                GameObject current = null;
                if(mSceneManager.Count > 0)
                    current = GameObject.Find(mSceneManager.Pop());
                mSceneManager.Push(sceneName);
                yield return StartCoroutine(pushSceneForCoroutine(current, sceneName, TYPE_DESTROY, datas));
                break;
            }
            case ACTION.ACTION_POP:
            {
                if(mSceneManager.Count < 2)
                    break;

                // A kept scene under the top is reactivated; otherwise the top is destroyed and the
                // scene under it loaded again by name.
                GameObject current = GameObject.Find(mSceneManager.Pop());
                string underName = mSceneManager.Peek();
                int type = mSceneTemp.ContainsKey(underName) ? TYPE_ACTIVE : TYPE_DESTROY;
                yield return StartCoroutine(pushSceneForCoroutine(current, underName, type, datas));
                break;
            }
            case ACTION.ACTION_POPFORNAME:
            {
                yield return StartCoroutine(popSceneForNameCoroutine(sceneName, datas));
                break;
            }
        }

        mIsLoading = false;
    }
}
