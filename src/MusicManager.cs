/*
 * Keeps one music player alive across scenes and picks a clip for each one: the menu track for
 * menu scenes, a fixed track for the win scene, and otherwise a track named by level and
 * difficulty.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour {
	private static MusicManager instance = null;
	public static MusicManager Instance
	{
		get { return instance; }
	}
	
	[System.Serializable]
	public struct NamedTrack {
		public string name;
		public AudioClip track;
	}
	
	public NamedTrack[] tracks;
	
	private AudioSource player;

	void Awake () {
		// Extra copies destroy themselves, so only the first instance persists and plays.
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
		SetTrack();
	}
	
	void OnLevelWasLoaded (int level) {
		SetTrack();
	}
	
	void SetTrack() {
		player = GetComponent<AudioSource> ();
		string currentLevel = Application.loadedLevelName;
		if (currentLevel == "mainMenu" || currentLevel == "achievements" || currentLevel == "credits"
			|| currentLevel == "levelInfo" || currentLevel == "levelSelection") {
			player.clip = GetTrackByLevelName ("mainMenu");
			// Not restarting lets menu music carry on between menu scenes.
			if (!player.isPlaying)
				player.Play();
		} else if (currentLevel == "win") {
			player.clip = tracks[6].track;
			player.Play();
		} else 
		{
			if (currentLevel != "gameOver") {
				// For example, "level2" with no saved Difficulty becomes "level2-Normal".
				currentLevel += "-" + PlayerPrefs.GetString ("Difficulty", "Normal");
			} else
			{
				if (PlayerPrefs.GetString ("LevelSelectionType") == "leaderboard")
				{
					// In leaderboard mode, the game over scene keeps whatever music is already
					// playing.
					return;
				}
			}
			if (player.isPlaying)
				player.Stop ();
			player.clip = GetTrackByLevelName (currentLevel);
			player.Play ();
		}
	}
	
	AudioClip GetTrackByLevelName(string levelName) {
		foreach (NamedTrack nt in tracks) {
			if (nt.name == levelName) {
				return nt.track;
			}
		}
		return null;
	}
}
