/*
 * Queues scene transitions and runs them one at a time as coroutines, keeping a stack of scene
 * names with the current scene on top. Callers request a transition through action, which fills a
 * single pending slot; Update then sets mIsLoading, clears the slot and starts actionProcess with
 * that action. Escape or mBackPressed becomes an ACTION_BACKKEY request, after a confirmation
 * popup in episode scenes. Scene roots are found by a GameObject name equal to the scene name, and
 * hidden roots are held in mSceneTemp until reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class SceneManager : MonoSingleton<SceneManager>
{
    /// <summary>
    /// Passed as the type of pushSceneForCoroutine: TYPE_ACTIVE re-shows a scene kept in
    /// mSceneTemp, TYPE_INACTIVE hides the outgoing root, and any other value destroys it.
    /// </summary>
    private const int TYPE_ACTIVE = 1;
    private const int TYPE_INACTIVE = 2;
    private const int TYPE_DESTROY = 3;

    public enum ACTION
    {
        ACTION_NONE = 0,
        ACTION_BACKKEY = 1,
        ACTION_PUSH = 2,
        ACTION_PUSHFORADD = 3,
        ACTION_REPLACE = 4,
        ACTION_POP = 5,
        ACTION_POPFORNAME = 6,
    };

    public delegate IEnumerator OnFadeInOut(GameObject obj, float duration);
    public delegate void OnNotification();
    public delegate void OnSceneChanged(string newSceneName);

    /// <summary>
    /// While true, Update neither handles the back key nor starts the pending action.
    /// </summary>
    public bool mIsLoading;

    /// <summary>
    /// Lets other code request the same handling as Escape; Update clears it once consumed.
    /// </summary>
    public bool mBackPressed;

    public bool mAlbumBackPressed;	// album back pressed 

    public bool mEpisodeFlag;		// episode flag

    /// <summary>
    /// Single pending-action slot, filled by action only when empty and emptied by Update when the
    /// action starts.
    /// </summary>
    ACTION mNextAction = ACTION.ACTION_NONE;

    string mNextSceneName;

    Dictionary<string, object> mNextData;

    /// <summary>
    /// Scene names with the current scene on top; lastSceneName throws when this is empty, since
    /// Stack.Peek does.
    /// </summary>
    System.Collections.Generic.Stack<string> mSceneManager = new System.Collections.Generic.Stack<string>();

    float mFadeInOutDuration;

    /// <summary>
    /// Root objects of hidden scenes keyed by scene name, re-enabled instead of reloaded; entries
    /// are removed when shown again or destroyed.
    /// </summary>
    Dictionary<string, GameObject> mSceneTemp = new Dictionary<string, GameObject>();

    public bool resourceAutoUnLoad = true;

    public OnFadeInOut onFadeIn { get; set;}
    public OnFadeInOut onFadeOut { get; set;}
    public OnNotification onExit { get; set;}
    public OnSceneChanged onSceneChanged { get; set;}


	void Start()
	{

	}

    void Update()
    {
        if(mIsLoading)
            return;

		// 하단 광고 처리되면 백버튼 처리 중단
		if( BC21ADLib.IsActiveADMid == true)
		{
			return ;
		}
        // Since && binds tighter than ||, this reads Escape || (mBackPressed && !mIsLoading); the
        // early return above already ensures mIsLoading is false.
        if(Input.GetKeyDown(KeyCode.Escape) || mBackPressed && mIsLoading == false)
        {
            mBackPressed = false;
            // episode 종료 체크 
            if(Episode_Event.mNowSceneData == Episode_Event.SCENE_DATA.EPISODE && mEpisodeFlag == false)
            {
                string msg = Localization.Get("STORY_END-ALERT");
                MonoSingleton<Popup>.Instance.OpenPopUP("Notice", msg, BackPressedCallBack);
            }
            else
            {
                mEpisodeFlag = false;
                actionBackPressed();
            }
        }

        // The slot is copied and cleared before the coroutine starts, so action can queue the next
        // request while mIsLoading keeps it from starting early.
        if(mNextAction != ACTION.ACTION_NONE && mIsLoading == false)
        {
            mIsLoading = true;
            ACTION temp = mNextAction;
            mNextAction = ACTION.ACTION_NONE;
            StartCoroutine(actionProcess(temp));
        }
    }

    // device back button pressed..
    void BackPressedCallBack(bool bOK, object caller)
    {        
        // yes
        if(bOK)
        {
            int manNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_SELECT_MAN_NO);
            // A positive saved episode man number takes the normal back action; zero or less pops
            // straight back to scene_home.
            if (manNo > 0)
            {
                actionBackPressed();
            }
            else
            {
                SceneManager.Instance.action(ACTION.ACTION_POPFORNAME,"scene_home",null,0.5f);
            }
        }            
    }

    void actionBackPressed()
    {
        // With no scene on the stack there is nothing to go back to, so the request is dropped.
        if(mSceneManager.Count < 1)
            return;
        mNextAction = ACTION.ACTION_BACKKEY;
    }

    public string lastSceneName()
    {
        return mSceneManager.Peek();
    }

    public Scene lastScene()
    {
        if(mSceneManager.Count < 1)
            return null;

        // The root shares the scene's name; GameObject.Find returns null if it is inactive or
        // absent.
        GameObject obj = GameObject.Find(mSceneManager.Peek());
        if( obj!= null)
            return GameObject.Find(mSceneManager.Peek()).GetComponent<Scene>();
        else
            return null;
    }

    /// <summary>
    /// Returns false and ignores the request if one is already pending, so a second call before
    /// Update runs is lost.
    /// </summary>
    public bool action(ACTION action, string sceneName = null, Dictionary<string, object> datas = null, float duration = 0.5f)
    {
        if(mNextAction == ACTION.ACTION_NONE)
        {
            mNextSceneName = sceneName;
            mNextData = datas;
            mNextAction = action;
            mFadeInOutDuration = duration;

            return true;
        }

        return false;
    }

    [System.Obsolete("The pushScene is no longer supported. Use action instead.")]
    public void pushScene(string sceneName, Dictionary<string, object> datas = null)
    {
        action(ACTION.ACTION_PUSH, sceneName, datas);
    }

    [System.Obsolete("The pushSceneForAdd is no longer supported. Use action instead.")]
    public void pushSceneForAdd(string sceneName, Dictionary<string, object> datas = null)
    {
        action(ACTION.ACTION_PUSHFORADD, sceneName, datas);
    }

    [System.Obsolete("The replaceScene is no longer supported. Use action instead.")]
    public void replaceScene(string sceneName, Dictionary<string, object> datas = null)
    {
        action(ACTION.ACTION_REPLACE, sceneName, datas);
    }

    [System.Obsolete("The popScene is no longer supported. Use action instead.")]
    public void popScene(Dictionary<string, object> datas = null)
    {
        action(ACTION.ACTION_POP, null, datas);
    }

    [System.Obsolete("The popSceneForName is no longer supported. Use action instead.")]
    public void popSceneForName(string sceneName, Dictionary<string, object> datas = null)
    {
        action(ACTION.ACTION_POPFORNAME, sceneName, datas);
    }


    IEnumerator pushSceneForCoroutine(GameObject gameObject, string sceneName, int type, Dictionary<string, object> datas = null)
    {
        // Re-showing needs a kept root; without one the coroutine clears mIsLoading and ends
        // before any fade.
        if(type == TYPE_ACTIVE && !mSceneTemp.ContainsKey(sceneName))
        {
            mIsLoading = false;
            Debug.LogError("Check your sceneName");
            yield break;
        }

        if(onFadeIn != null && !"scene_splash".Equals(sceneName))
            yield return StartCoroutine(onFadeIn( null, mFadeInOutDuration));

        // Handles the outgoing root: TYPE_INACTIVE hides it for later reuse, while TYPE_ACTIVE and
        // TYPE_DESTROY both fall to destroying it.
        switch(type)
        {
            case TYPE_INACTIVE:
            {
                if(gameObject != null)
                    gameObject.SetActive(false);

                break;
            }
            default:
            {
                if(gameObject != null)
                    Destroy(gameObject);
                break;
            }
        }

        if(onSceneChanged != null)
            onSceneChanged(sceneName);

        // Runs after the old root is gone so the assets only it used can be released.
        if(resourceAutoUnLoad)
        {
            Resources.UnloadUnusedAssets();
        }
        
        switch(type)
        {
            case TYPE_ACTIVE:
            {
                mSceneTemp[sceneName].SetActive(true);        
                mSceneTemp.Remove(sceneName);
                break;
            }
            default:
            {
                // Loads additively, keeping other scenes, and waits frame by frame until loading
                // completes so the new root can be found below.
                AsyncOperation async = Application.LoadLevelAdditiveAsync(sceneName);
                while (!async.isDone) 
                {
                    yield return new WaitForEndOfFrame();
                }
                break;
            }
        }

        // Data is handed to the root's Scene component only after it is active or loaded, since
        // Find sees nothing earlier.
        if(datas != null)
        {
            GameObject sceneObject = GameObject.Find(sceneName);
            if(sceneObject != null)
                sceneObject.GetComponent<Scene>().setDictionary(datas);
        }

        if(onFadeOut != null && !"scene_splash".Equals(sceneName))
            yield return StartCoroutine(onFadeOut( null, mFadeInOutDuration));
    }

    /// <summary>
    /// Unwinds the stack down to sceneName: each scene above it is destroyed and popped, and the
    /// target stays on top, re-enabled or reloaded. With stack home, a, b and target home, b and a
    /// are removed and home is shown.
    /// </summary>
    IEnumerator popSceneForNameCoroutine(string sceneName, Dictionary<string, object> datas = null)
    {
        if(onFadeIn != null)
            yield return StartCoroutine(onFadeIn( null, mFadeInOutDuration));

        if(onSceneChanged != null)
            onSceneChanged(sceneName);

        while(mSceneManager.Count > 0)
        {
            string lastSceneName = mSceneManager.Peek();

            if(sceneName.Equals(lastSceneName)) 
            {
                if(resourceAutoUnLoad)
                {
                    Resources.UnloadUnusedAssets();
                }

                if(mSceneTemp.ContainsKey(lastSceneName))
                {
                    mSceneTemp[sceneName].SetActive(true);
                    mSceneTemp.Remove(sceneName);
                }
                else
                {
                    AsyncOperation async = Application.LoadLevelAdditiveAsync(sceneName);
                    while (!async.isDone) 
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }

                if(datas != null)
                {
                    GameObject sceneObject = GameObject.Find(sceneName);
                    if(sceneObject != null)
                        sceneObject.GetComponent<Scene>().setDictionary(datas);
                }

                break;
            }

            // Scenes above the target are destroyed whether kept hidden in mSceneTemp or found
            // active by name.
            if(mSceneTemp.ContainsKey(lastSceneName))
            {
                Destroy(mSceneTemp[lastSceneName]);
                mSceneTemp.Remove(lastSceneName);
            }
            else
            {
                GameObject sceneObject = GameObject.Find(lastSceneName);
                if(sceneObject != null)
                    Destroy(sceneObject);
            }

            mSceneManager.Pop();
        }

        if(onFadeOut != null)
            yield return StartCoroutine(onFadeOut( null, mFadeInOutDuration));
    }
}
