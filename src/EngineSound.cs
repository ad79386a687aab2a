/*
 * Starts the engine AudioSource at the shared sfx volume and lets callers set its pitch, stop it
 * or replay it.
 */
using UnityEngine;
using UnityEngine.Audio;

public class EngineSound : MonoBehaviour {

	AudioSource audio;
	public AudioMixer mixer;

	// Use this for initialization
	void Start () {
		audio =GetComponent<AudioSource>();
		audio.volume=AudioManager.SharedObject().sfxVolume;
		audio.Play();
		
	}
	
	public void SetPitch(float pitch)
	{
		if(audio)
		{
			// Pitch is damped by 0.7, so a requested 2.0 plays at 1.4.
			audio.pitch=pitch*0.7f;
		}
	}

	public void Stop()
	{
		if(audio)
		{
			audio.Stop();
		}
	}

	public void Play()
	{
		if(audio)
		{
			audio.Play();
		}
	}
}
