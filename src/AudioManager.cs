/*
 * Lazily builds one game object that survives scene loads and carries both this manager and a
 * looping music AudioSource. On the first run it writes default settings to PlayerPrefs, then
 * copies the saved on/off flags and volumes into the public fields. Each setter writes its change
 * to PlayerPrefs, saves at once and updates the live source. SharedObject must run before any
 * instance method, because bgm is only assigned there. Pausing is kept apart from the stored
 * on/off flag.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	private static AudioManager manager;

	public float sfxVolume;
	public float bgmVolume;

	public bool sfxIsOn;
	public bool bgmIsOn;

	private AudioSource bgm;

	/// <summary>
	/// Only the static field decides whether a new object is built; the music only starts here if
	/// its flag is on.
	/// </summary>
	public static AudioManager SharedObject() {
		if(manager == null) {
			GameObject obj = new GameObject("AudioManager");
			
			obj.AddComponent<AudioManager>();
			manager = obj.GetComponent<AudioManager>();
			
			DontDestroyOnLoad(obj);
			
			obj.AddComponent<AudioSource>();
			
			obj.GetComponent<AudioSource>().playOnAwake = false;
			obj.GetComponent<AudioSource>().loop = true;
			obj.GetComponent<AudioSource>().clip = Resources.Load("Audio/bgm") as AudioClip;
			obj.GetComponent<AudioSource>().spatialBlend = 0;

			manager.bgm = obj.GetComponent<AudioSource>();
			
			// The "AudioManager" key marks that defaults were written: music on at volume 0.2,
			// effects on at volume 1.
			if(!PlayerPrefs.HasKey("AudioManager")) {
				PlayerPrefs.SetInt("bgm_isOn", 1);
				PlayerPrefs.SetInt("sfx_isOn", 1);
				
				PlayerPrefs.SetFloat("volume_bgm", .2f);
				PlayerPrefs.SetFloat("volume_sfx", 1f);
				
				PlayerPrefs.SetInt("AudioManager", 1);
				PlayerPrefs.Save();
			}
			
			manager.sfxIsOn = PlayerPrefs.GetInt("sfx_isOn") == 1;
			manager.bgmIsOn = PlayerPrefs.GetInt("bgm_isOn") == 1;
			
			manager.sfxVolume = PlayerPrefs.GetFloat("volume_sfx");
			manager.bgmVolume = PlayerPrefs.GetFloat("volume_bgm");
			
			manager.bgm.volume = manager.bgmVolume;
			
			if(manager.bgmIsOn) {
				manager.bgm.Play();
			}
		}
		
		return manager;
	}
	
	public void SetBGMVolume(float volume) {
		PlayerPrefs.SetFloat("volume_bgm", volume);
		
		bgmVolume = volume;
		bgm.volume = volume;
		
		PlayerPrefs.Save();
	}
	
	public void SetBGMOn(bool on) {
		PlayerPrefs.SetInt("bgm_isOn", (on) ? 1 : 0);
		
		bgmIsOn = on;
		
		// UnPause alone is not enough when music was off at startup, because Play was skipped
		// there; isPlaying then stays false and Play starts the clip from the beginning.
		if(bgmIsOn) {
			bgm.UnPause();
			if(!bgm.isPlaying) {
				bgm.Play();
			}
		} else {
			bgm.Pause();
		}
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Pauses without changing the saved on/off setting; music switched off stays paused.
	/// </summary>
	public void PauseBackgroundMusic(bool pause) {
		if(pause) {
			bgm.Pause();
		} else if(bgmIsOn) {
			bgm.UnPause();
		}
	}
}
