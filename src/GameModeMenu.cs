using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// This Script Handle the Play <GameMode>.cs and Level Menu 
/// </summary>
public class GameModeMenu : MonoBehaviour {

	public GameObject levels;
	public GameObject gameMode;
	
	void Start () {
	
		// If the levels panel starts inactive, this loads the main menu at once.
		GoBack();
	}
	
	/// <summary>
	/// Called from Within the  GameModeMenu Scene -->EndlessModeButton
	/// </summary>
	public void EndlessMode()
	{
		GameManager.gameMode=GameMode.Endless;
		Application.LoadLevel("PlayScene");
		AdsManager.ShowUnityAdmob();
	}

	/// <summary>
	/// Called from Within the GameModeMenu Scene -->LevelButton<currentlvl>
	///Play Particular level which was selected ,and along carrying parameter of the gameMode,currentLevel
	/// upload the currentLevel with selected one to global property of the gameManager 
	/// </summary>
	public void PlayLevel(Text button)
	{
		GameManager.gameMode=GameMode.Career;
		// The button label is the 1-based level number and must parse as an integer.
		GameManager.currentLevel=int.Parse(button.text);
		Application.LoadLevel("PlayScene");
		AdsManager.ShowUnityAdmob();
	}

	public void GoBack()
	{
		// Escape first closes the level list, then leaves to the main menu.
		if(levels.activeInHierarchy)
		{
			levels.SetActive(false);
			gameMode.SetActive(true);
		}
		else
		{
			Application.LoadLevel("menu_main"); 
		}
	}
	
	void Update () 	{

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GoBack();

		}
	}


}
