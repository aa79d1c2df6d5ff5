/*
 * Awake stores itself as the static Instance along with the AudioSource on its object, and
 * PlaySound plays a clip one-shot through that source.
 */
using UnityEngine;

public class FenneVelAudioPlayer : MonoBehaviour {

	public static FenneVelAudioPlayer Instance;

	private AudioSource audioSource;

	void Awake()
	{
		Instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public void PlaySound(AudioClip clip)
	{
		audioSource.PlayOneShot(clip);
	}
}
