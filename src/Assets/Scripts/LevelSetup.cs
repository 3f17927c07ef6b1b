/*
 * Plays the "Plummet" sound through the audio manager tagged AudioM when the level starts.
 */
using UnityEngine;

public class LevelSetup : MonoBehaviour
{
    void Start(){
        GameObject.FindGameObjectWithTag("AudioM").GetComponent<AudioManager>().Play("Plummet");
    }
}
