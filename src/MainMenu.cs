using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public Slider bgmSlider;
	public Slider sfxSlider;

	public Toggle bgmSwitch;
	public Toggle sfxSwitch;
	
	/// <summary>
	/// Static, so after the first Play press the menu shows an ad on later returns but not on first
	/// launch.
	/// </summary>
	private static bool ftAd=true;

	public void MoreApps()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Dev");
	}
	public void Rate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.motoracing.ultimate.drive");
	}

	void Awake()
	{
		// Controls take the current audio settings before the menu is shown.
		AudioManager tempAudioManager=AudioManager.SharedObject();
		bgmSlider.value=tempAudioManager.bgmVolume;
		sfxSlider.value=tempAudioManager.sfxVolume;
		
		bgmSwitch.isOn=tempAudioManager.bgmIsOn;
		sfxSwitch.isOn=tempAudioManager.sfxIsOn;

		tempAudioManager.PauseBackgroundMusic(false);
		
		
		// "SAVED" marks that the upgrade defaults were written once.
		if(!PlayerPrefs.HasKey("SAVED"))
		{
			PlayerPrefs.SetInt("SpeedIndex",0);
			PlayerPrefs.SetInt("AccelerationIndex",0);
			PlayerPrefs.SetInt("SensetivityIndex",0);
			
			PlayerPrefs.SetInt("SAVED",1);
			PlayerPrefs.Save(); 
		}
		if(!PlayerPrefs.HasKey("unlocked"))
		{
			// Level 1 is always unlocked; LockButton and FinishpointReached compare against this
			// key.
			PlayerPrefs.SetInt("unlocked",1);
			PlayerPrefs.Save();
		}

	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		if(!ftAd)
		{
			AdsManager.ShowAdmobUnity();
		}

	}
	/// <summary>
	/// Called from Instance buttonPlayGame ->Main_menu
	/// </summary>
	public void PlayGame () {
		Application.LoadLevel("menu_game_mode");
		// The scene load completes later, so this flag is set before Start of the next menu scene
		// runs.
		ftAd=false;
	}

	/// <summary>
	/// Called from  Instance  buttonQuitGame -->MainMenu
	/// </summary>
	public void QuitGame () {
		Application.Quit();
	}

	/// <summary>
	/// Called from the InstanceAudioSlider -->Main Menu , Option General , Vertical Layout Group (Script) , AudioSlider
	/// </summary>
	public void SetBGMVolume()
	{
		AudioManager.SharedObject().SetBGMVolume(bgmSlider.value);
	}

	/// <summary>
	/// Called from Whithin object SwitchMusic instance-->Main Menu , OptionGeneral ,VerticalLayout Group , SwitchMusic
	/// </summary>
	public void SetBGMOn()
	{
		AudioManager.SharedObject().SetBGMOn(bgmSwitch.isOn);
	}

	
	public void ShareGame()
	{
		GameManager.ShareOnAndroid();
	}


	

}
