/*
 * Lets any GameObject play a named sound through the AudioManager, which is found by the AudioM
 * tag on every call.
 */
using UnityEngine;

public static class ExtensionMethods
{
    public static void PlayAudio(this GameObject obj, string name)
    {
        GameObject.FindGameObjectWithTag("AudioM").GetComponent<AudioManager>().Play(name);
    }
    
    public static void PlayAudio(this GameObject obj, string name, Transform source)
    {
        GameObject.FindGameObjectWithTag("AudioM").GetComponent<AudioManager>().PlayFromSource(name, source);
    }
}
