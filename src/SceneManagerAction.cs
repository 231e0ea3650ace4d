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
            case ACTION.ACTION_PUSHFORADD:
            {
                mSceneManager.Push(sceneName);
                yield return StartCoroutine(pushSceneForCoroutine(null, sceneName, TYPE_INACTIVE, datas));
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

                GameObject current = GameObject.Find(mSceneManager.Pop());
                string underName = mSceneManager.Peek();
                if(mSceneTemp.ContainsKey(underName))
                {
                    yield return StartCoroutine(pushSceneForCoroutine(current, underName, TYPE_ACTIVE, datas));
                }
                else if(GameObject.Find(underName) != null)
                {
                    // A scene added on top (PUSHFORADD) left the one under it showing.
                    Destroy(current);
                }
                else
                {
                    yield return StartCoroutine(pushSceneForCoroutine(current, underName, TYPE_DESTROY, datas));
                }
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
