// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements) and the UnityEngine.UI namespace.
// An ad is ready once initialized, plays at once and reports Finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed = 0, Skipped = 1, Finished = 2 }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        /// <summary>Host-visible record of the ads shown.</summary>
        public static int ShownCount { get; private set; }

        public static void Initialize(string appId) { isInitialized = true; }
        public static bool IsReady() { return isInitialized; }

        public static void Show(string zoneId, ShowOptions options)
        {
            ShownCount++;
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Marks the namespace; the scripts import it but use none of its types.</summary>
    internal static class NamespaceMarker { }
}
