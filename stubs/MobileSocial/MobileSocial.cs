// Stand-in for the mobile social plug-in's Twitter client (SPTwitter, SA_Singleton, TWResult). It
// records what was asked and answers at once: authentication and posts succeed unless the host sets
// AnswerSucceeded to false.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TWResult
{
    public TWResult(bool succeeded) { IsSucceeded = succeeded; }
    public bool IsSucceeded { get; }
}

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<T>();
                if (mInstance == null) mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return mInstance;
        }
    }
}

public class SPTwitter : SA_Singleton<SPTwitter>
{
    public event Action<TWResult> OnAuthCompleteAction = delegate { };
    public event Action<TWResult> OnPostingCompleteAction = delegate { };

    /// <summary>Host side: whether the next answers report success.</summary>
    public bool AnswerSucceeded = true;
    public bool IsInited { get; private set; }
    public bool IsAuthed { get; private set; }
    public readonly List<string> Posts = new List<string>();

    public void Init() { IsInited = true; }

    public void AuthenticateUser()
    {
        IsAuthed = AnswerSucceeded;
        OnAuthCompleteAction(new TWResult(AnswerSucceeded));
    }

    public void Post(string status) { Post(status, null); }

    public void Post(string status, Texture2D texture)
    {
        if (AnswerSucceeded) Posts.Add(status);
        OnPostingCompleteAction(new TWResult(AnswerSucceeded));
    }
}
