// Stand-in for the Zucks banner ad plug-in (ZucksAdNetworkBanner): Show marks the banner shown and
// reports it received; Hide hides it.
using System;
using UnityEngine;

namespace ZucksAdNetwork
{
    public class ZucksAdNetworkBanner : MonoBehaviour
    {
        public event EventHandler<EventArgs> OnReceiveAd;
        public event EventHandler<EventArgs> OnTapAd;
        public event EventHandler<EventArgs> OnFailAd;

        public bool IsShown { get; private set; }

        public void Show()
        {
            IsShown = true;
            OnReceiveAd?.Invoke(this, EventArgs.Empty);
        }

        public void Hide() { IsShown = false; }

    }
}
