using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    [Range(0.0f, 1.0f)] public float masterVol = 1.0f;
    [Range(0.0f, 1.0f)] public float musicVol = 1.0f;
    [Range(0.0f, 1.0f)] public float soundVol = 1.0f;

    // Transform that listens for audio
    public Transform listener;
    // The max and min distances from listener that audio falls off
    public float minDist;
    public float maxDist;

    // Sets audio manager to a singleton
    public static AudioManager instance;

    // Fixes issues with pausing audio at different states
    public AudioMixerGroup mixerGroup;

    public Sound[] sounds;

    /// <summary>
    /// Each Sound gets its own AudioSource on this object here, so Play, Stop and SetVolume only
    /// work after Awake has run.
    /// </summary>
    void Awake()
    {
        // Adds the objects user provides as sounds
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;
            s.source.outputAudioMixerGroup = s.mixerGroup;
        }
    }
    
    // Changes volumes of all mixer parents
    public void UpdateMasterVolume(float volume)
    {
        masterVol = volume;
        // Converts the 0-1 slider value to decibels as 20 * ln(v): 1 gives 0 dB, 0.5 gives about
        // -13.9 dB, and 0 gives negative infinity.
        mixerGroup.audioMixer.SetFloat("Master", Mathf.Log(masterVol) * 20);
    }

    public void UpdateMusicVolume(float volume)
    {
        musicVol = volume;
        // Same curve, shifted 10 dB down: a slider value of 1 sets Music to -10 dB.
        mixerGroup.audioMixer.SetFloat("Music", Mathf.Log(musicVol) * 20 - 10);
    }

    public void UpdateSoundVolume(float volume)
    {
        soundVol = volume;
        // Same curve, shifted 7 dB up: a slider value of 1 sets Sounds to +7 dB.
        mixerGroup.audioMixer.SetFloat("Sounds", Mathf.Log(soundVol) * 20 + 7);
    }

    // Searches for a sound based on inputted and plays it
    public void Play (string sound)
    {
        // Takes the first Sound with a matching name, so a later entry with the same name is never
        // played. An unknown name only logs a warning.
        Sound s = Array.Find(sounds, item => item.name == sound);

        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
        
        // Adds variation to pitch and volume to get a more natural effect
        s.source.volume = s.volume * (1f + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
        s.source.pitch = s.pitch * (1f + UnityEngine.Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f));
        // Looping sounds restart through Play. Other sounds use PlayOneShot, so repeated calls can
        // overlap.
        if (s.loop)
        {
            s.source.Play();
        }
        else
        {
            s.source.PlayOneShot(s.source.clip);
        }
    }

    // Searches for a sound based on inputted and plays it based on an inputted source
    public void PlayFromSource(string sound, Transform objSource)
    {
        Sound s = Array.Find(sounds, item => item.name == sound);

        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
        
        // Only x and y count toward the distance; z is ignored.
        float dist = Vector2.Distance(objSource.position, listener.position);
        
        if (dist < minDist)
        {
            s.source.volume = s.volume * (1f + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
        }
        else if (dist > maxDist)
        {
            s.source.volume = 0;
        }
        else
        {
            // A linear falloff is subtracted from the varied volume. With minDist 2, maxDist 10
            // and dist 6, it subtracts 0.5. This needs maxDist greater than minDist.
            s.source.volume = s.volume * (1f + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f))
                              - (dist - minDist) / (maxDist - minDist);
        }
        s.source.pitch = s.pitch * (1f + UnityEngine.Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f));
        if (s.loop)
        {
            s.source.Play();
        }
        else
        {
            s.source.PlayOneShot(s.source.clip);
        }
    }

    // Stops a sound playing
    public void StopPlaying(string sound)
    {
        Sound s = Array.Find(sounds, item => item.name == sound);

        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
        
        s.source.pitch = s.pitch * (1f + UnityEngine.Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f));
        s.source.volume = s.volume * (1f + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
        s.source.Stop();
    }

    // Sets the volume of a sound, NOT the volume of a mixer group
    public void SetVolume (string sound, float volume)
    {
        Sound s = Array.Find(sounds, item => item.name == sound);

        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
        
        // The next Play or PlayFromSource overwrites this with the value from s.volume.
        s.source.volume = volume;
    }

}
