/*
 * Sets the required AudioSource's volume from the saved sound-effects volume, or to 1 if none is
 * saved.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class FeedbackSoundEffect : MonoBehaviour {
    void Start() {
        this.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Sound Effects Volume", 1f);
    }
}
