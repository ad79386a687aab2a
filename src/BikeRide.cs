/*
 * Drives the player's bike once per frame. It reads tilt plus on-screen buttons, or keyboard axes,
 * into a smoothed input vector and picks accelerate, brake or coast. It moves the transform
 * directly rather than through physics, then steers and leans. Score, speed, distance and
 * high-speed time are fed into GameManager. Awake scales the engine by upgrade levels stored in
 * PlayerPrefs and resets the static gameOver and playerCrashed flags, which freeze or stop updates
 * in Career mode. A collision above minimum speed ends an Endless run with a cash bonus; in Career
 * it crashes the player, who is reset five seconds later.
 */
using UnityEngine;

public class BikeRide : MonoBehaviour {
	public Engine engine;
	public Animator guiAnimator;
	private GameManager gameManager;

	public static bool gameOver = false;
	public static bool playerCrashed = false;

	public int level = 1;

	public CameraKick cameraKick;
	private EngineSound engineSound;
	private CrashSound crashSound;
	private Rigidbody rigidbody;
	private HandleScript handleScript;

	public Transform needle;
	public Transform cameras;

	Vector3 userInput = Vector3.zero;
	private bool brakePressed, speedPressed;
	
	void Awake () {
		// Upgrade indices come from PlayerPrefs, and a missing key reads as 0, the lowest tier.
		// With SpeedIndex 2 (0.6), a maxSpeed of 200 becomes 200 * 0.6 * 2 * 3 = 720, and
		// ApplySpeed multiplies by MPStoKMH once more.
		engine.maxSpeed    = engine.maxSpeed * Upgrades.Speeds[PlayerPrefs.GetInt("SpeedIndex")] * Constants.MPStoKMH * 3f;
		engine.acceleration = Upgrades.Accelerations[PlayerPrefs.GetInt("AccelerationIndex")];
		engine.sensitivity  = Upgrades.Sensetivities[PlayerPrefs.GetInt("SensetivityIndex")] * 3f;
		gameOver = false;
		playerCrashed = false;
		gameManager = GameObject.FindObjectOfType<GameManager>();
		
		engineSound = gameObject.GetComponentInChildren<EngineSound>();
		crashSound = gameObject.GetComponentInChildren<CrashSound>();
		rigidbody = GetComponent<Rigidbody>();
		handleScript = gameObject.GetComponentInChildren<HandleScript>();
		
		engineSound.Play();
		AudioManager.SharedObject().PauseBackgroundMusic(false);
	}
	
	void ApplySpeed () {
		// Lerp covers a deltaTime * acceleration fraction of the gap each frame, so speed eases
		// toward the target. The needle turns currentSpeed 140 into 140 / 2 / 140 * 240 / 2.5 =
		// 48, shown as -48 degrees on z.
		engine.currentSpeed = Mathf.Lerp(engine.currentSpeed, engine.maxSpeed  * Constants.MPStoKMH, Time.deltaTime * engine.acceleration);
		transform.Translate(Vector3.forward * engine.currentSpeed * Time.deltaTime);
		needle.localEulerAngles = new Vector3(0, 0, (-engine.currentSpeed / Constants.MPStoKMH / 140 * 240) / 2.5f); 
	}
	
	void ApplyBrakes () {
		engine.currentSpeed = Mathf.Lerp(engine.currentSpeed, engine.brakeSpeed * Constants.MPStoKMH, Time.deltaTime * engine.acceleration);
		transform.Translate(Vector3.forward * engine.currentSpeed * Time.deltaTime);
		needle.localEulerAngles = new Vector3(0, 0, (-engine.currentSpeed / Constants.MPStoKMH / 140 * 240) / 2.5f); 
	}
	
	void ApplyPositionFix () {
		// Height is pinned to 1.6 every frame, so collisions and Translate never lift or sink the
		// bike.
		transform.position = new Vector3(transform.position.x, 1.6f, transform.position.z);
	}
	
	void GoNeutral () {
		// Coasting eases toward minSpeed at half the acceleration rate, so the bike does not stop
		// on its own while minSpeed is above zero.
		engine.currentSpeed = Mathf.Lerp(engine.currentSpeed, engine.minSpeed * Constants.MPStoKMH, Time.deltaTime * (engine.acceleration / 2));
		transform.Translate(Vector3.forward * engine.currentSpeed * Time.deltaTime);
		needle.localEulerAngles = new Vector3(0, 0, (-engine.currentSpeed / Constants.MPStoKMH / 140 * 240) / 2.5f); 
	}
	
	public void SpeedPressed() {
		speedPressed = true;
	}
	
	public void SpeedReleased() {
		speedPressed = false;
	}
	
	public void BrakePressed() {
		brakePressed = true;
	}
	
	public void BrakeReleased() {
		brakePressed = false;
	}


	void GetUserInputs() {
		// On phones the brake button wins over the speed button. Tilt x is multiplied by 6 and
		// clamped to ±2, so a tilt of 0.5 gives 3, clamped to 2. Both paths smooth input by a
		// deltaTime * 4 fraction per frame.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			var tempControl = 0f;
			if(brakePressed) {
				tempControl = -1;
			} else if (speedPressed) {
				tempControl = 1f;
			} else {
				tempControl = 0f;
			}
			
			Vector3 direction = new Vector3(Input.acceleration.x * 6, tempControl, 0);
			direction.x = Mathf.Clamp(direction.x, -2, 2);
			userInput = Vector3.Lerp(userInput, direction, Time.deltaTime * 4);
			
		} else {
			Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
			userInput = Vector3.Lerp(userInput, direction, Time.deltaTime * 4);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Escape toggles pause and returns, so nothing moves or scores on that frame.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(gameManager.pauseGUI.activeInHierarchy) {
				gameManager.ResumeGame();
			} else {
				gameManager.PauseGame(false);
			}
			return;
		}
		
		// In Career a game over brakes toward zero every frame. A crash freezes all updates until
		// ResetPlayer runs.
		if(gameOver && GameManager.gameMode == GameMode.Career) {
			engine.brakeSpeed = 0;
			ApplyBrakes();
			return;
		}
		
		if(playerCrashed && GameManager.gameMode == GameMode.Career) {
			return;
		}
		
		// While levelComplete stays set, this branch and LevelComplete repeat on every frame.
		if(gameManager.levelComplete && GameManager.gameMode == GameMode.Career) {
			engine.brakeSpeed = 0;
			ApplyBrakes();
			
			gameManager.missionText.text = "MISSION ACCOMPLISHED";
			gameManager.missionText.color = Color.green;
			
			LevelComplete();
			return;
		}
		
		// Running out of time does not return, so this frame still scores and moves; in Career the
		// gameOver check above takes over from the next frame.
		if(gameManager.remainingTime <= 0 && GameManager.gameMode != GameMode.Endless) {
			gameManager.missionText.text = "TIME'S UP";
			gameManager.missionText.color = Color.red;
			GameOver();
		}
		
		// Distance divides by 3600, treating speed as per hour with deltaTime in seconds. A
		// currentSpeed of 200 gives 100, so one second adds about 0.028.
		gameManager.score += Time.deltaTime * engine.currentSpeed;
		
		gameManager.speed = engine.currentSpeed / Constants.MPStoKMH;
		gameManager.distance += ((engine.currentSpeed / Constants.MPStoKMH) * Time.deltaTime) / 3600;
		
		GetUserInputs();
		
		// The 0.03 dead zone lets smoothed input that drifts near zero count as coasting. Braking
		// only applies above brakeSpeed; holding brake below it falls through to coasting.
		if( userInput.y > .03f) {
			ApplySpeed();
		} else if (userInput.y < 0 && engine.currentSpeed > engine.brakeSpeed * Constants.MPStoKMH) {
			ApplyBrakes();
		} else {
			GoNeutral();
		}

		ApplySteering();
		ApplyPositionFix();
		
		// Pitch is 1 at standstill and rises with speed measured against the already scaled
		// maxSpeed.
		engineSound.SetPitch((engine.currentSpeed / Constants.MPStoKMH) / engine.maxSpeed + 1);
		
		// Counts time above 70 * MPStoKMH = 140 in currentSpeed units; it feeds the Endless bonus.
		if(engine.currentSpeed > 70 * Constants.MPStoKMH) {
			gameManager.highSpeedTime += Time.deltaTime;
		}
	}
	
	void ApplySteering(){
		// Full input of 1 gives 16 degrees of roll, and the handle gets 16 / 2.2. Steering harder
		// than 0.05 bleeds speed, floored at brakeSpeed. Sideways movement is a third of speed,
		// scaled by input and sensitivity.
		float tempSteering = userInput.x * 16;
		
		if (Mathf.Abs(userInput.x) > 0.05f) {
			engine.currentSpeed -= 5 * Time.deltaTime * Mathf.Abs(userInput.x);
			
			if(engine.currentSpeed < engine.brakeSpeed * Constants.MPStoKMH) {
				engine.currentSpeed = engine.brakeSpeed * Constants.MPStoKMH;
			}
		}
		
		transform.Translate(Vector3.right * (engine.currentSpeed / 3) * Time.deltaTime * userInput.x * engine.sensitivity * 1.3f);
		handleScript.ApplySteering(-tempSteering / 2.2f);
		transform.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.localEulerAngles.z, -tempSteering, Time.deltaTime * 6));
		
		// The camera's x target is |x| * 2 * t / (|t| + 1) * sensitivity; with x = 1 and t = 16
		// that is about 1.88 times sensitivity. Height and depth stay fixed.
		cameras.localPosition = new Vector3(Mathf.Lerp(cameras.localPosition.x, Mathf.Abs(userInput.x) * 2 * tempSteering / (Mathf.Abs(tempSteering)+1) * engine.sensitivity, Time.deltaTime * 3), 3.4f, -5.8f);
	}
	
	private void ShowAds() {
	}
	
	public void GameOver() {
		// Invoke calls by method name, so renaming ShowAds would silently stop the call.
		Invoke("ShowAds", 2.2f);

		engineSound.Stop();
		
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		gameOver = true;
		guiAnimator.SetBool("gameover", true);
		guiAnimator.SetBool("hide_play", true);
		
		// Disabling the collider stops further collision callbacks after the run ends.
		gameObject.GetComponent<CapsuleCollider>().enabled = false;
	}
	
	public void LevelComplete() {
		engineSound.Stop();
		
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		guiAnimator.SetBool("gameover", true);
		guiAnimator.SetBool("hide_play", true);
		
		gameObject.GetComponent<CapsuleCollider>().enabled = false;
	}
	
	/// <summary>
	/// Runs five seconds after PlayerCrashed through Invoke. Clearing the flag lets Update resume,
	/// and the camera and collider are restored.
	/// </summary>
	private void ResetPlayer() {
		engineSound.Play();
		
		playerCrashed = false;
		cameraKick.Reset();
		
		engineSound.Play();
		gameObject.GetComponent<CapsuleCollider>().enabled = true;
	}
	
	public void PlayerCrashed() {
		engineSound.Stop();
		
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		
		playerCrashed = true;
		
		// With default engine values, 30 is below minSpeed * MPStoKMH = 100, so the bike restarts
		// slowly and coasting raises it toward 100.
		engine.currentSpeed = 30;
		
		Invoke("ResetPlayer", 5);
		
		gameObject.GetComponent<CapsuleCollider>().enabled = false;
	}
	
	
	void OnCollisionEnter(Collision collision) {
		// Above minimum speed any collision counts as a crash, whatever its tag; slower contact
		// with traffic or walls only slows the bike.
		if(engine.currentSpeed > engine.minSpeed * Constants.MPStoKMH && !gameOver) {
			
			cameraKick.speed = engine.currentSpeed;
			cameraKick.Kick();
			
			engineSound.Stop();
			crashSound.Play();
			
			if(GameManager.gameMode == GameMode.Endless) {
				gameManager.missionText.text = "GAME OVER";
				gameManager.missionText.color = Color.red;
				GameOver();
				
				// Each bonus is truncated separately: distance 3.7 and 12.4 high-speed seconds
				// give 18 + 62 = 80. Unity defers Destroy to the end of the frame, so the deposit
				// below still runs.
				float _distanceBonus = gameManager.distance * 5;
				float _highSpeedBonus = gameManager.highSpeedTime * 5;
				
				Destroy(gameObject);
				
				int _totalBonus = (int)_distanceBonus + (int)_highSpeedBonus;
				
				VirtualBank.DepositCash(_totalBonus);
				
			} else if (GameManager.gameMode == GameMode.Career) {
				PlayerCrashed();
			}
			
			
		} else if(collision.gameObject.tag == "TrafficCar" || collision.gameObject.tag == "Walls") {
			if(engine.currentSpeed > engine.minSpeed * Constants.MPStoKMH) {
				// Entering contact subtracts 100 * deltaTime, while staying in contact subtracts
				// 50 * deltaTime per frame, both floored at minimum speed.
				engine.currentSpeed -= 100 * Time.deltaTime;
				if(engine.currentSpeed < engine.minSpeed * Constants.MPStoKMH) {
					engine.currentSpeed = engine.minSpeed * Constants.MPStoKMH;
				}
			}
		}
	}
	
	void OnCollisionStay(Collision collision) {
		if(collision.gameObject.tag == "TrafficCar" || collision.gameObject.tag == "Walls") {
			if(engine.currentSpeed > engine.minSpeed * Constants.MPStoKMH) {
				engine.currentSpeed -= 50 * Time.deltaTime;
				if(engine.currentSpeed < engine.minSpeed * Constants.MPStoKMH) {
					engine.currentSpeed = engine.minSpeed * Constants.MPStoKMH;
				}
			}
		}
	}
}
