using UnityEngine;

/// <summary>
/// Holds the game's clips and plays the one named through the AudioSource beside it. instance is
/// set in Awake, since this stays disabled until the run reaches distance 10.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
	public AudioClip[] clips;

	void Awake () {
		instance = this;
	}

	public void PlayingSound (string clipName) {
		foreach (AudioClip clip in clips) {
			if (clip.name == clipName) {
				GetComponent<AudioSource> ().PlayOneShot (clip);
			}
		}
	}
}
