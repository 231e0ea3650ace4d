// Stand-in for the BC21ADLib ad library (front, mid, end and icon ads) and the BecomeAd namespace.
// It records what was asked and answers at once: a front ad closes at once and calls back.
using System;
using UnityEngine;

namespace BecomeAd
{
    /// <summary>Marks the namespace; the scripts import it but use none of its types.</summary>
    internal static class NamespaceMarker { }
}

public static class BC21ADLib
{
    public enum Domain { _JALTEVIO }
    public enum Orientation { portrait, landscape }
    public enum AniType { none }

    public static bool IsInitialized { get; private set; }
    public static bool IsClosedADFront { get; private set; }
    public static bool IsActiveADMid { get; private set; }
    public static bool IsIconShown { get; private set; }
    public static int EndRequests { get; private set; }

    /// <summary>A new start of the library: no front ad has been shown yet.</summary>
    public static void Init(Domain domain, Orientation orientation, Vector2 resolution)
    {
        IsInitialized = true;
        IsClosedADFront = false;
    }

    public static void ReqADFront(Action onClosed)
    {
        IsClosedADFront = true;
        onClosed?.Invoke();
    }

    /// <summary>The mid ad shows and is closed at once.</summary>
    public static void ReqADMid(AniType aniType) { IsActiveADMid = false; }

    public static void ReqADEnd() { EndRequests++; }
    public static void ReqADIcon(bool show) { IsIconShown = show; }
    public static void HideADIcon() { IsIconShown = false; }
}
