/*
 * Runs one ride. Start picks either the city or the desert set and may add rain, and in Career
 * mode it loads the level's start time and places checkpoints and a finish trigger along z. The
 * trigger scripts call CheckpointReached and FinishpointReached, which add time, pay cash and
 * unlock the next level. FixedUpdate refreshes the HUD and counts the timer down. Once
 * BikeRide.gameOver or levelComplete is set, it moves the result tallies toward their targets on
 * each step. Level data comes from the Levels arrays, indexed by currentLevel-1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// These are static, so the mode and level chosen in the menu survive scene loads, including
	/// the reloads done by ReloadGame and NextLevel.
	/// </summary>
	public static GameMode gameMode=GameMode.Career;
	public static int currentLevel=1;

	public EngineSound engineSound;
	
	public Button nextButton;
	
	public GameObject checkpointPrefab;
	public GameObject finishpointPrefab;
	public Text scoreText;
	public Text distanceText;
	public Text speedText;
	public Text timerText;
	public Text missionText;

	public GameObject playGUI;
	public GameObject pauseGUI;

	public float score;
	public float distance;
	public float speed;
	public float highSpeedTime;
	


	public Text score_gameover;
	public Text distance_gameover;
	public Text highSpeedTime_gameover;
	public Text mission_gameover;

	public Text awardDistanceText;
	public Text awardSpeedText;
	public Text awardTotal;
	public Text awardMission;

	public float score_GameOver;
	public float distance_GameOver;
	public float highSpeedTime_GameOver;
	public  float distanceAward;
	public float highSpeedAward;
	public float total;
	public float totalAward;

	public float remainingTime;

	public bool levelComplete;
	
	/// <summary>
	/// Start sets it to true, and the results block clears it after its first pass, so the mission
	/// text and ads run once per scene.
	/// </summary>
	private static bool ftAd=true;

	/// To Hide Play GUI
	private void HidePlayGUI()
	{
		playGUI.SetActive(false);
	}

	/// <summary>
	/// This function will be fired when Player reaches the trigger of Finishingpoint
	/// </summary>
	public void FinishpointReached()
	{
		levelComplete=true;
		// These locals leave the animated award fields untouched. Distance 2.5 and highSpeedTime
		// 3.2 give 12 plus 16 before the level reward is added.
		float distanceAward=distance*5;
		float speedAward=highSpeedTime*5;
		int cash=(int)distanceAward+(int)speedAward;
		cash+=Levels.Rewards[currentLevel-1];
		VirtualBank.DepositCash(cash);
		nextButton.interactable=true;
		// The saved unlocked level only ever rises, so replaying an earlier level never locks
		// later ones.
		if(currentLevel+1>PlayerPrefs.GetInt("unlocked"))
		{
			PlayerPrefs.SetInt("unlocked",currentLevel+1);
			PlayerPrefs.Save();
		}
		Invoke("ShowAds",1.5f);
	}

	/// Invoke after FinishpointReached()
	private void ShowAds()
	{
	}

	/// <summary>
	/// This Function will fire when Player reaches Checkpoint.
	/// Adds Cheackpoint's object Specified time to the player's remaining time.
	/// </summary>
	public void CheckpointReached()
	{
		// Each checkpoint adds the same per-level amount of time.
		remainingTime+=Levels.CheckPointTime[currentLevel-1];
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {


		ftAd=true;
		// The int overload excludes the upper bound, so this yields 1 or 2, choosing city or
		// desert with even odds.
		envSelection=UnityEngine.Random.Range(1,3);
		if(envSelection==1)
		{
			foreach(GameObject cityPrefab in cityPrefabs)
			{
				cityPrefab.SetActive(true);
			}
			foreach(GameObject desertPrefab in desertPrefabs)
			{
				desertPrefab.SetActive(false);
			}

		}
		else
		{
			foreach(GameObject cityPrefab in cityPrefabs)
			{
				cityPrefab.SetActive(false);
			}
			foreach(GameObject desertPrefab in desertPrefabs)
			{
				desertPrefab.SetActive(true);
			}
		}

		// This yields 0 to 5, so rain appears in one start out of six.
		rainSelection=UnityEngine.Random.Range(0,6);
		if(rainSelection==3)
		{
			rainPrefab.SetActive(true);
		}
		else
		{
			rainPrefab.SetActive(false);
		}


		remainingTime=0;
		if(gameMode==GameMode.Career)
		{


			remainingTime+=Levels.StartTime[currentLevel-1];
			 
			int checkpoints=Levels.CheckPoints[currentLevel-1];
			// Checkpoints go at z = 0, 2*gap, 4*gap and so on. With 3 checkpoints and a distance
			// of 1, the gap is 5200, so they sit at 0, 10400 and 20800.
			float gap=Levels.CheckPointDistance[currentLevel-1]*5200;
			float offset=0;
			for(int i=0;i<checkpoints;i++)
			{
				offset=i*gap*2;
				Instantiate(checkpointPrefab,new Vector3(0,0,offset),Quaternion.identity);
			}

			// The finish sits one more double gap past the last checkpoint, at 31200 in that
			// example. With zero checkpoints, offset stays 0 and the finish lands at 2*gap.
			offset+=gap*2;
			Instantiate(finishpointPrefab,new Vector3(0,0,offset),Quaternion.identity);
				
		}
		Time.timeScale = 1;

		AdsManager.HideBanner();
	}
	
	void FixedUpdate () {

		// Update the score and data text.
		scoreText.text= string.Empty+((int)score/2f);
		// Speed is divided by 2.5 and rounded. The timer prints whole seconds after a fixed 0:
		// prefix, so 75.4 reads 0:75.
		speedText.text=string.Empty+(speed/2.5f).ToString("0");
		distanceText.text=string.Empty+distance.ToString("0.00");
		timerText.text=string.Empty+"0:"+remainingTime.ToString("00");

		// The timer stops once the ride ends. The last subtraction can go below zero, so the next
		// step clamps it to 0.
		if(remainingTime>0&&!BikeRide.gameOver)
		{
			remainingTime-=Time.fixedDeltaTime;
		}
		else
		{
			remainingTime=0;
		}

		if(BikeRide.gameOver||levelComplete )
		{
			// Increment with a simple speed to gives the griles time to count up 
			// Quickly Dramtic way.
			if(score_GameOver<score)
			{
				// Each step adds one fifth of the target per second, so a tally takes about five
				// seconds of game time.
				score_GameOver=score_GameOver>score?score:score_GameOver+(Time.deltaTime*score/5);
			}
			if(distance_GameOver<distance)
			{
				distance_GameOver=distance_GameOver>distance?distance:distance_GameOver+(Time.deltaTime*distance/5);
			}
			if(highSpeedTime_GameOver<highSpeedTime)
			{
				highSpeedTime_GameOver=highSpeedTime_GameOver>highSpeedTime?highSpeedTime:highSpeedTime_GameOver+(Time.deltaTime*highSpeedTime/5);
			}
			if(distanceAward<(distance*5))
			{
				// The award targets are five times distance and highSpeedTime. They grow by the
				// base value per second, which again takes about five seconds.
				distanceAward=distanceAward>(distance*5)?(distance*5):distanceAward+(Time.deltaTime*distance);
			}
			if(highSpeedAward<(highSpeedTime*5))
			{
				highSpeedAward=highSpeedAward>(highSpeedTime*5)?(highSpeedTime*5):highSpeedAward+(Time.deltaTime*highSpeedTime);
			}
			// Career wins include the level reward in the target. Endless runs and failed levels
			// count only the two awards.
			totalAward=(int)distanceAward+(int)highSpeedAward+((gameMode==GameMode.Career&&levelComplete)?Levels.Rewards[currentLevel-1]:0);
			if(total<totalAward)
			{
				total=total>totalAward?totalAward:total+(Time.deltaTime*totalAward/5);
			}
			else
			{
				total=totalAward;
			}
			// Runs once per scene: it marks the mission YES or NO, shows ads, and then clears
			// ftAd.
			if(gameMode==GameMode.Career&&ftAd)
			{
				if(levelComplete)
				{
					print("LevelComplete");
					mission_gameover.text="YES";
					mission_gameover.color=Color.green;
					awardMission.text=Levels.Rewards[currentLevel-1].ToString();
					total+=Levels.Rewards[currentLevel-1];
					
					AdsManager.ShowBanner();
					AdsManager.ShowAdmobUnityHeyz();
				}
				else
				{
					print("Level Failed");
					mission_gameover.text="NO";
					mission_gameover.color=Color.red;
					
					AdsManager.ShowBanner();
					AdsManager.ShowAdmobUnityHeyz();
				}
				ftAd=false;
			}
			score_gameover.text=	score_GameOver.ToString("0,000");
			distance_gameover.text=	distance_GameOver.ToString("0.00");
			highSpeedTime_gameover.text=highSpeedTime_GameOver.ToString("0.00");
			awardDistanceText.text=	((int)distanceAward).ToString("0");
			awardSpeedText.text=	((int)highSpeedAward).ToString("0");
			awardTotal.text=		total.ToString("0");
		}

	}
	
	/// Reload Level
	public void ReloadGame () {
		// Time.timeScale is global, so it is restored before the scene reloads.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void NextLevel()
	{
		Time.timeScale = 1;
		// The static level survives the reload, so Start builds the course for the next level.
		currentLevel++;
		Application.LoadLevel(Application.loadedLevel);
	}

	
	//Called from Within the PlayScene
	public void PauseGame(bool showAd=false)
	{
		engineSound.Stop();
		AudioManager.SharedObject().PauseBackgroundMusic(true);
		
		playGUI.SetActive(false);
		pauseGUI.SetActive(true);
		if(showAd)
		{
			// Freezing time is deferred to ShowPauseAd, because Invoke uses scaled time and would
			// never fire once timeScale is 0.
			Invoke("ShowPauseAd",0.4f);
		}
		else
		{
			Time.timeScale = 0;
		}
		
		
		
	}

	private void ShowPauseAd()
	{
		AdsManager.ShowUnityHeyzApAdmob();
		AdsManager.ShowBanner();
		Time.timeScale = 0;
	}

	/// Just Resume the game
	public void ResumeGame()
	{
		AudioManager.SharedObject().PauseBackgroundMusic(false);
		engineSound.Play();
		AdsManager.HideBanner();
		playGUI.SetActive(true);
		pauseGUI.SetActive(false);
		Time.timeScale = 1;
	}

	/// Go Back To main Menu
	public void MainMenu()
	{
		Time.timeScale = 1;
		Application.LoadLevel("menu_main");
	}

	/// Share the App
	public void ShareGame () {
		ShareOnAndroid();
	}

	public static void ShareOnAndroid()
	{
		// Skipped in the editor, where there is no Android Java runtime to call.
		if (!Application.isEditor)
		{
			using (var intentClass = new AndroidJavaClass ("android.content.Intent")) {
				var intentObject = new AndroidJavaObject ("android.content.Intent");
				// Builds a plain-text ACTION_SEND intent with a subject and a message, then starts
				// it from the current Unity activity.
				intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
				string shareMessage="Hey! I have found this awsome game. You can download from Google Play Store.\n\n"+
					"Heavy Bike Ride\nhttps://play.google.com/store/apps/details?id=com.example.heavy.bike.rider";
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Heavy Bike Rider");
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareMessage);
				intentObject.Call<AndroidJavaObject>("setType", "text/plain");
				
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				currentActivity.Call("startActivity", intentObject);
			
			}
		}
	}

	
	/// <summary>
	/// envSelection and rainSelection hold the random rolls made in Start, and the arrays and
	/// rainPrefab are the scene objects those rolls switch on and off.
	/// </summary>
	private int envSelection;
	public GameObject rainPrefab;
	public GameObject[] desertPrefabs;
	public GameObject[] cityPrefabs;
	private int rainSelection;
}
