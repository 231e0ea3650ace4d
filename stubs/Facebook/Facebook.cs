// Stand-in for the Facebook SDK for Unity (Facebook.Unity: FB.Init, FB.IsInitialized, FB.ShareLink).
// Nothing is sent: init completes at once, and a link share records the link and answers at once,
// posted, unless the host sets FB.AnswerCancelled to have the player cancel the share dialog.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
    }

    public static class FB
    {
        class ShareResult : IShareResult
        {
            public bool Cancelled { get; set; }
            public string Error { get; set; }
        }

        /// <summary>Host side: whether the player cancels the next shares.</summary>
        public static bool AnswerCancelled;
        public static readonly List<Uri> SharedLinks = new List<Uri>();

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            ShareResult result = new ShareResult();
            if (!IsInitialized) result.Error = "FB.Init has not been called";
            else if (AnswerCancelled) result.Cancelled = true;
            else SharedLinks.Add(contentURL);
            if (callback != null) callback(result);
        }
    }
}
