using UnityEngine;

public class PlayThunderSoundEffect : MonoBehaviour 
{
	private SoundManager soundManagerScript;

	// the name of the thunder I want to play
	public string thunderSoundEffectName;
	
	// how loud I want this thunder to be
	public float thunderSoundEffectVolume;
	
	// Use this for initialization
	public virtual void Start ()
	{
		// discover the game object containing the script
		soundManagerScript = GameObject.Find("GameManager").
			GetComponent<SoundManager>();
	}
	
	/// <summary>
	/// Needs Start to have found the GameManager's SoundManager; name and volume come from the
	/// inspector.
	/// </summary>
	public void playThunderSoundEffect()
	{
		// play the thunder sound effect
		soundManagerScript.PlaySound(thunderSoundEffectName,
		                             thunderSoundEffectVolume);
	}
}
