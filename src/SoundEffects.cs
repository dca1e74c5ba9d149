/*
 * Exposes the most recently awakened SoundEffects as a static instance that plays each clip once
 * through its AudioSource.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour
{
    public AudioClip headShotShout;

    public AudioClip deathSound;

    public AudioClip deathMenu;

    public AudioClip winMenu;

    public static SoundEffects instance = null;

    private AudioSource audioSource;

    void Awake(){
		// A second instance logs an error but still replaces the first.
		if (instance != null) {
			Debug.LogError("Multiple instances of SoundEffects!");
		}
		
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}
	
	public void playSound(AudioClip audioClip){
		audioSource.PlayOneShot(audioClip);
	}
}
