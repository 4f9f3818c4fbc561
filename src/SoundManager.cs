using UnityEngine;

/// <summary>
/// Plays the shop's sounds through one source.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioSource audioSource;
	public AudioClip buySound;
	public AudioClip errorSound;

	void Awake() {
		instance = this;
	}

	public void PlayBuySound() {
		audioSource.PlayOneShot (buySound);
	}

	public void PlayErrorSound() {
		audioSource.PlayOneShot (errorSound);
	}
}
