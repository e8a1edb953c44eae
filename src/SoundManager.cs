/*
 * Plays named sound effects through the shared Sound Effects Audio Source found in Start.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioClip[] sounds;
    AudioSource source;

    public void Start() 
    {
        source = GameObject.Find("Sound Effects Audio Source").GetComponent<AudioSource>();
    }

    public void PlaySound(string name, float volume = 1.0f) 
    {
        foreach (AudioClip sound in sounds)
        {
            // Every clip with a matching name plays, and no match plays nothing; PlayOneShot lets
            // overlapping sounds mix.
            if (sound.name == name)
            {
                source.PlayOneShot(sound, volume);
            }
        }
    }
}
