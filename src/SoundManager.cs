/*
 * Plays sounds through one AudioSource that is created on first use. Clips come three ways: passed
 * in ready-made, loaded from Resources on every call by path, or taken from a path-keyed cache
 * that NativePlay fills through NativeLoad.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds through one AudioSource.
/// </summary>
public static class SoundManager
{
    private static AudioSource source;
    private static Dictionary<string, AudioClip> nativeClips = new Dictionary<string, AudioClip>();

    private static AudioSource Source
    {
        get
        {
            // Unity's null check is also true for a destroyed source, so a new GameObject is made
            // again in that case.
            if (source == null)
            {
                source = new GameObject("SoundManager").AddComponent<AudioSource>();
            }
            return source;
        }
    }

    public static void Play(AudioClip clip)
    {
        Source.PlayOneShot(clip);
    }

    public static void Play(string path, float volume)
    {
        var clip = Resources.Load<AudioClip>(path);
        // A path with no clip in Resources plays nothing instead of failing.
        if (clip != null)
        {
            Source.PlayOneShot(clip, volume);
        }
    }

    /// <summary>
    /// Loads a clip by path once, for NativePlay.
    /// </summary>
    public static void NativeLoad(string path)
    {
        // A path whose earlier load gave null is loaded again here rather than staying cached as
        // missing.
        if (!nativeClips.ContainsKey(path) || nativeClips[path] == null)
        {
            nativeClips[path] = Resources.Load<AudioClip>(path);
        }
    }

    public static void NativePlay(string path)
    {
        NativeLoad(path);
        if (nativeClips[path] != null)
        {
            Source.PlayOneShot(nativeClips[path]);
        }
    }
}
