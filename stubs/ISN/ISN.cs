// Stand-in for the iOS native plug-in (IOSSocialManager, IOSNativePopUpManager, ISN_Result,
// BaseIOSPopup). It records what was asked and answers at once: a tweet posts and reports success.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ISN
{
    /// <summary>Marks the namespace; the scripts import it but use none of its types.</summary>
    internal static class NamespaceMarker { }
}

public class ISN_Result
{
    public ISN_Result(bool succeeded) { IsSucceeded = succeeded; }
    public bool IsSucceeded { get; }
}

public class BaseIOSPopup : MonoBehaviour
{
    public string title;
    public string message;
}

public static class IOSNativePopUpManager
{
    /// <summary>The messages shown, as "title: message".</summary>
    public static readonly List<string> Shown = new List<string>();

    public static void showMessage(string title, string message) { Shown.Add(title + ": " + message); }
    public static void showMessage(string title, string message, string ok) { Shown.Add(title + ": " + message); }
    public static void dismissCurrentAlert() { }
}

public class IOSSocialManager
{
    static readonly IOSSocialManager mInstance = new IOSSocialManager();

    public static event Action<ISN_Result> OnTwitterPostResult;
    public static IOSSocialManager instance { get { return mInstance; } }

    /// <summary>The texts posted.</summary>
    public readonly List<string> Posts = new List<string>();

    public void TwitterPost(string text, string url, Texture2D texture)
    {
        Posts.Add(text);
        OnTwitterPostResult?.Invoke(new ISN_Result(true));
    }
}
