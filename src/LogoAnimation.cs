/*
 * Holds callbacks, likely invoked by logo animation events, that play sound clips and then load
 * level 1 when the animation completes.
 */
using UnityEngine;

public class LogoAnimation : MonoBehaviour {
	
	
	
	public AudioClip LogoSound1;
	
	public AudioClip LogoSound2;
	
	public AudioClip LogoSound3;
	
	public AudioClip LogoSound4;
	
	public AudioClip LogoSound5;
	
	public void AnimationComplete () {
        // Frees unreferenced assets before switching to level 1.
        Resources.UnloadUnusedAssets();
		Application.LoadLevel(1);
	}

	public void PlaySound () {
        // Plays the AudioSource on the object named "Main Camera", not this object's own source.
        GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
	}
	
	public void PlaySound1 () {
		audio.PlayOneShot(LogoSound1);
	}
	
	
	
	public void PlaySound2 () {
		audio.PlayOneShot(LogoSound2);
	}
	
	
	
	public void PlaySound3 () {
		audio.PlayOneShot(LogoSound3);
	}
	
	
	
	public void PlaySound4 () {
		audio.PlayOneShot(LogoSound4);
	}
	
	
	
	public void PlaySound5 () {
		audio.PlayOneShot(LogoSound5);
	}
	
}
