/*
 * Wraps the attached AudioSource so that Play and Stop do nothing when no source was found.
 */
using UnityEngine;


public class CrashSound : MonoBehaviour {

	AudioSource audio;

	void Start () {
	
		audio=GetComponent<AudioSource>();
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
