/*
 * Stores a default volume of 1 when none is saved, then applies the saved volume to this object's
 * AudioSource once, on the first Update.
 */
using UnityEngine;

public class DisplayVolumeButtons : MonoBehaviour
{
    public Texture2D mute;
    public Texture2D full;
    private GUIStyle style;
    private AudioSource _audioSource;
    /// <summary>
    /// This stays true until the first Update applies the saved volume, so later frames skip the
    /// PlayerPrefs read.
    /// </summary>
    private bool _hasUpdate = true;

    void Start()
    {
        if (!PlayerPrefs.HasKey("Volume"))
        {
            PlayerPrefs.SetFloat("Volume", 1f);
        }
        style = new GUIStyle();
        style.alignment = TextAnchor.MiddleCenter;
        style.imagePosition = ImagePosition.ImageOnly;
        _audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (_hasUpdate)
        {
            _audioSource.volume = PlayerPrefs.GetFloat("Volume");
            _hasUpdate = false;
        }
    }
}
