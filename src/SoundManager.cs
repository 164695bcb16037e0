using UnityEngine;
 
/// <summary>
/// Plays clips by name: one-shot effects and one music loop, which can fade out.
/// </summary>
public class SoundManager : MonoBehaviour
{
	AudioSource fxSource;
	AudioSource loopSource;
	
	bool fadingOut = false;
	
	void Awake(){
		fxSource = gameObject.AddComponent<AudioSource>();
		loopSource = gameObject.AddComponent<AudioSource>();
	}
	
	public void AddFxSound(string clipName, float volume, bool option){
		fxSource.volume = volume;
		fxSource.PlayOneShot(Resources.Load<AudioClip>(clipName));
	}
	
	/// <summary>
	/// Replaces the loop that was playing.
	/// </summary>
	public void AddLoopSound(string clipName, bool option1, float volume, bool option2){
		fadingOut = false;
		loopSource.clip = Resources.Load<AudioClip>(clipName);
		loopSource.volume = volume;
		loopSource.loop = true;
		loopSource.Play();
	}
	
	public void FadeOutLoop(){
		fadingOut = true;
	}
	
	void Update(){
		if(fadingOut){
			// Lowers the volume by one per second of game time, then stops the loop.
			loopSource.volume -= Time.deltaTime;
			if(loopSource.volume <= 0F){
				loopSource.volume = 0F;
				loopSource.Stop();
				fadingOut = false;
			}
		}
	}
}
