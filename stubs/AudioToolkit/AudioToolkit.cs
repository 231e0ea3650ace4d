// Stand-in for the Audio Toolkit plug-in: AudioController keeps its categories ("Bgm", "Effect")
// with their items and volumes, and what music and sounds are playing. Nothing is heard.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AudioSubItem
{
    public AudioClip Clip;
}

public class AudioItem
{
    public enum LoopMode { DoNotLoop = 0, LoopSubitem = 1, LoopSequence = 2 }

    public string Name;
    public LoopMode Loop = LoopMode.DoNotLoop;
    public AudioSubItem[] subItems;
}

public class AudioCategory
{
    public string Name;
    public float Volume = 1f;
    public AudioItem[] AudioItems;
}

public static class AudioController
{
    static readonly Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>
    {
        { "Bgm", new AudioCategory { Name = "Bgm" } },
        { "Effect", new AudioCategory { Name = "Effect" } },
    };

    /// <summary>The music playing now (null when none).</summary>
    public static string PlayingMusic { get; private set; }

    /// <summary>The sounds playing now, by item name.</summary>
    public static readonly List<string> PlayingSounds = new List<string>();

    public static AudioCategory GetCategory(string name)
    {
        return categories.TryGetValue(name, out AudioCategory c) ? c : null;
    }

    public static void AddToCategory(AudioCategory category, AudioItem item)
    {
        category.AudioItems = (category.AudioItems ?? new AudioItem[0]).Concat(new[] { item }).ToArray();
    }

    static AudioItem FindItem(string name)
    {
        foreach (AudioCategory c in categories.Values)
            if (c.AudioItems != null)
                foreach (AudioItem item in c.AudioItems)
                    if (item.Name == name) return item;
        return null;
    }

    public static void Play(string audioID)
    {
        if (FindItem(audioID) == null) { Debug.LogWarning("Audio item not found: " + audioID); return; }
        PlayingSounds.Add(audioID);
    }

    public static void PlayMusic(string audioID)
    {
        if (FindItem(audioID) == null) { Debug.LogWarning("Audio item not found: " + audioID); return; }
        PlayingMusic = audioID;
    }

    public static void Stop(string audioID)
    {
        PlayingSounds.RemoveAll(s => s == audioID);
        if (PlayingMusic == audioID) PlayingMusic = null;
    }

    public static void StopMusic() { PlayingMusic = null; }

    public static void StopAll()
    {
        PlayingMusic = null;
        PlayingSounds.Clear();
    }

    public static void SetCategoryVolume(string name, float volume)
    {
        AudioCategory c = GetCategory(name);
        if (c != null) c.Volume = volume;
    }

    /// <summary>Host side: empties the categories and stops everything.</summary>
    public static void Reset()
    {
        foreach (AudioCategory c in categories.Values) { c.AudioItems = null; c.Volume = 1f; }
        StopAll();
    }
}
