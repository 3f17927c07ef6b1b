/*
 * Holds one named audio clip's serialized playback settings, with inspector sliders bounding
 * volume, pitch and their variances; source is hidden from the inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;

    public bool loop;

    [Range(0, 1)]
    public float volume = 1;
    [Range(0, 1)]
    public float volumeVariance = 0.1f;

    [Range(.1f, 3)]
    public float pitch = 1;
    [Range(0, 1)]
    public float pitchVariance = 0.1f;

    public AudioMixerGroup mixerGroup;

    [HideInInspector]
    public AudioSource source;
}
