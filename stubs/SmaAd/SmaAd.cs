// Stand-in for the SmaAd video ad plug-in (SmaAdVideoPlugin). It answers at once: CanPlayVideo
// reports whether a video can play (CanPlay, true unless the host says otherwise) and PlayVideo plays
// it to the end and reports completion.
using System;

public class SmaAdVideoPlugin
{
    static readonly SmaAdVideoPlugin mInstance = new SmaAdVideoPlugin();

    public static event Action<bool, string, string> onSmaAdVideoCanPlayVideo;
    public static event Action onSmaAdVideoPlayComplete;

    public static SmaAdVideoPlugin Instance { get { return mInstance; } }

    /// <summary>Host side: the answer CanPlayVideo gives.</summary>
    public bool CanPlay = true;
    public string ZoneId { get; private set; }
    public string UserId { get; private set; }
    public bool Paused { get; private set; }
    public int PlayedCount { get; private set; }

    public void SetDebug(bool debug) { }

    public void Initialize(string zoneId, string userId) { ZoneId = zoneId; UserId = userId; }

    public void CanPlayVideo() { onSmaAdVideoCanPlayVideo?.Invoke(CanPlay, "0", "0"); }

    public void PlayVideo()
    {
        PlayedCount++;
        onSmaAdVideoPlayComplete?.Invoke();
    }

    public void onPause() { Paused = true; }
    public void onResume() { Paused = false; }
}
