/*
 * Banner component that subscribes to its ad network's receive, tap and fail events and only logs
 * each one.
 */
using UnityEngine;
using System;
using ZucksAdNetwork;

public class ZuckBanner : ZucksAdNetworkBanner {
    void Start () {
        // Subscribes in Start, so events raised before Start runs are not logged.
        OnReceiveAd += new EventHandler<EventArgs> (HandleReceiveAd);
        OnTapAd += new EventHandler<EventArgs> (HandleTapAd);
        OnFailAd += new EventHandler<EventArgs> (HandleFailAd);
    }

    private void HandleReceiveAd (object sender, EventArgs e)
    {
        Debug.Log ("広告情報ロード完了");
    }

    private void HandleTapAd (object sender, EventArgs e)
    {
        Debug.Log ("広告タップ");
    }

    private void HandleFailAd (object sender, EventArgs e)
    {
        Debug.Log ("広告情報ロードエラー");
    }

}
