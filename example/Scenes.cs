/*
 * Registers three scene builders with the host, then turns each typed command into a UI press, an
 * input change or a run of frames, and answers with the scene name and its texts. Start must run
 * first: it registers the builders, resets the host and loads the main menu. Each builder creates
 * GameObjects carrying the game's scripts and wires their fields and listeners through the helpers
 * Child, Add, Label, AddButton, Trigger and Bar. PlayScene fills the touchButtons table that the
 * hold command reads, and clears it at the start of every build.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes from its own scripts, with the wiring that the Unity scenes
/// hold, and plays them from typed commands.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Returned in place of a screen for an unknown verb or for a value that fails to parse.
	/// </summary>
	const string Commands = "commands: click NAME, set NAME VALUE, hold NAME SECONDS, key Escape, axis Horizontal|Vertical VALUE, tilt VALUE, wait SECONDS, platform NAME";

	/// <summary>
	/// Two road pieces leapfrog each other by 9428.1.
	/// </summary>
	const float RoadLength = 9428.1f / 2;

	/// <summary>
	/// The Speed and Brake touch buttons, with what pressing and releasing them calls.
	/// </summary>
	static readonly Dictionary<GameObject, UnityAction[]> touchButtons = new Dictionary<GameObject, UnityAction[]>();

	public static string Start () {
		// Scenes are numbered in call order: menu_main is 0, menu_game_mode is 1 and PlayScene is
		// 2, which is what LoadLevel(int) resolves against.
		Host.AddScene("menu_main", MainMenuScene);
		Host.AddScene("menu_game_mode", GameModeScene);
		Host.AddScene("PlayScene", PlayScene);
		// Reset destroys whatever an earlier run left and restores clocks, input and Android as
		// the platform, so Start can run again.
		Host.Reset();
		// LoadLevel only marks the scene as pending; Step's first frame builds it and its second
		// frame runs Start on the new scripts.
		Application.LoadLevel("menu_main");
		Step();
		return Screen();
	}

	/// <summary>
	/// Runs one command and answers with the screen.
	/// </summary>
	public static string Do (string command) {
		// Splitting on single spaces keeps empty words for doubled spaces. For "set Music Volume
		// 0.5" the words are set, Music, Volume and 0.5, so all is "Music Volume 0.5", name is
		// "Music Volume" and value is "0.5".
		string[] words = command.Trim().Split(' ');
		string all = string.Join(" ", words.Skip(1));
		// With only one word, Take(-1) yields nothing, so name is empty and value is the verb
		// itself.
		string name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
		string value = words.Last();
		try {
			switch(words[0]) {
			case "click":
				// click uses every word after the verb as the name, because names such as More
				// Apps contain spaces.
				Button button = Find<Button>(all);
				if(!button) {
					return "no button " + all;
				}
				button.Press();
				// The Step lets a scene load started by the click take effect before the screen is
				// read.
				Step();
				break;
			case "set":
				Slider slider = Find<Slider>(name);
				// Both lookups run; when a slider and a toggle share a name, the slider wins.
				Toggle toggle = Find<Toggle>(name);
				if(slider) {
					slider.value = Number(value);
				} else if(toggle) {
					// Any value other than on, such as off, turns the toggle off.
					toggle.isOn = value == "on";
				} else {
					return "no slider or toggle " + name;
				}
				Step();
				break;
			case "hold":
				// Only a live, active object with that name counts, so Speed is not found outside
				// the play scene or while the Play GUI is inactive.
				GameObject touch = touchButtons.Keys.FirstOrDefault(key => key && key.activeInHierarchy && key.name == name);
				if(!touch) {
					return "no touch button " + name;
				}
				// Press, then the held seconds of frames, then release; hold Speed 1 keeps the
				// action pressed for 1 / 0.02 = 50 frames.
				touchButtons[touch][0]();
				Host.Run(Number(value));
				touchButtons[touch][1]();
				break;
			case "key":
				// An unknown key name makes Enum.Parse throw ArgumentException, which the catch
				// turns into the command list.
				Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), value));
				// A pressed key is down in the first of these frames and up in the second, so
				// scripts see both edges before the screen is read.
				Step();
				Step();
				break;
			case "axis":
				Input.SetAxis(name, Number(value));
				Step();
				break;
			case "tilt":
				// Only x of acceleration is set; y and z stay 0.
				Input.acceleration = new Vector3(Number(value), 0, 0);
				Step();
				break;
			case "wait":
				// wait runs frames without Step, so a scene loaded by the last of them has had no
				// frame to start in.
				Host.Run(Number(value));
				break;
			case "platform":
				// No frame runs; only what Application.platform reports changes.
				Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), value);
				break;
			default:
				return Commands;
			}
		} catch(Exception e) when (e is FormatException || e is ArgumentException) {
			return Commands;
		}
		return Screen();
	}

	/// <summary>
	/// The scene's name, then its active, enabled, non-empty Texts.
	/// </summary>
	public static string Screen () {
		var screen = new StringBuilder(Host.loadedLevelName);
		// Each kept Text adds a line of its object's name, a colon and its text.
		foreach(Text text in UnityEngine.Object.FindObjectsOfType<Text>()) {
			if(text.enabled && text.text != "") {
				screen.Append("\n" + text.gameObject.name + ": " + text.text);
			}
		}
		return screen.ToString();
	}

	/// <summary>
	/// A frame, and one more when it loaded a scene, so that the new scene has started.
	/// </summary>
	static void Step () {
		// Frame returns true when it loaded a scene; the extra frame runs Start on the new scene's
		// scripts so the screen shows their first texts.
		if(Host.Frame()) {
			Host.Frame();
		}
	}

	/// <summary>
	/// The invariant culture always reads a point as the decimal separator, whatever the machine's
	/// locale.
	/// </summary>
	static float Number (string value) {
		return float.Parse(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Gives the first component of type T whose object's name matches exactly and
	/// case-sensitively, or null when none does.
	/// </summary>
	static T Find<T> (string name) where T : Component {
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(component => component.gameObject.name == name);
	}

	static void MainMenuScene () {
		GameObject canvas = new GameObject("Canvas");
		// Fields can be assigned after AddComponent because the host holds back Awake and OnEnable
		// until the whole scene is built.
		MainMenu menu = canvas.AddComponent<MainMenu>();
		menu.bgmSlider = Add<Slider>("Music Volume", canvas);
		menu.sfxSlider = Add<Slider>("Sound Volume", canvas);
		menu.bgmSwitch = Add<Toggle>("Music", canvas);
		menu.sfxSwitch = Add<Toggle>("Sound", canvas);
		menu.bgmSlider.onValueChanged.AddListener(value => menu.SetBGMVolume());
		menu.bgmSwitch.onValueChanged.AddListener(isOn => menu.SetBGMOn());
		AddButton("Play", canvas, menu.PlayGame);
		AddButton("Quit", canvas, menu.QuitGame);
		AddButton("More Apps", canvas, menu.MoreApps);
		AddButton("Rate", canvas, menu.Rate);
		AddButton("Share", canvas, menu.ShareGame);
		new GameObject("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();

		GameObject store = Child("Store", canvas);
		store.AddComponent<StoreManager>().coinsText = Label("Coins", store);
		GameObject lowBalance = Child("Low Balance Dialog", canvas);
		Label("Low Balance", lowBalance, "Not enough cash");
		// OK hides the dialog; it starts hidden and each Upgrade below hands it to its buy button.
		AddButton("OK", lowBalance, () => lowBalance.SetActive(false));
		lowBalance.SetActive(false);
		Upgrade("Speed", "SpeedIndex", store, lowBalance);
		Upgrade("Acceleration", "AccelerationIndex", store, lowBalance);
		// The key is used as spelled; a row's button, level image and bar all take the same key.
		Upgrade("Steering", "SensetivityIndex", store, lowBalance);
	}

	static void Upgrade (string name, string key, GameObject store, GameObject lowBalance) {
		// Builds one store row: a buy button with a price label, a level image and a three-part
		// bar, all tied to key.
		UpgradeButton button = Add<UpgradeButton>("Buy " + name, store);
		button.correspondingKey = key;
		button.correspondingText = Label(name + " Price", button.gameObject);
		button.errorDialoge = lowBalance;
		// The Button goes on the UpgradeButton's own object, so a click runs Clicked.
		button.gameObject.AddComponent<Button>().onClick.AddListener(button.Clicked);

		UpgradeLabel label = Add<UpgradeLabel>(name + " Level", store);
		label.gameObject.AddComponent<Image>();
		label.correspondingKey = key;
		// Five blank sprites, indexed 0 to 4.
		label.spriteArray = Enumerable.Range(0, 5).Select(level => new Sprite()).ToArray();

		UpgradeBar bar = Add<UpgradeBar>(name + " Bar", store);
		bar.correspondingKey = key;
		// Only the black bar starts wide, at 426; white and orange start 0 wide, and all three are
		// 20 high.
		bar.blackBar = Bar("Black", bar.gameObject, 426);
		bar.whiteBar = Bar("White", bar.gameObject, 0);
		bar.orangeBar = Bar("Orange", bar.gameObject, 0);
	}

	static RectTransform Bar (string name, GameObject parent, float width) {
		// Created with a RectTransform, so the cast succeeds and sizeDelta can be set.
		var bar = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
		bar.parent = parent.transform;
		bar.sizeDelta = new Vector2(width, 20);
		return bar;
	}

	static void GameModeScene () {
		GameObject canvas = new GameObject("Canvas");
		GameModeMenu menu = canvas.AddComponent<GameModeMenu>();
		menu.levels = Child("Levels", canvas);
		menu.gameMode = Child("Modes", canvas);
		// Forty buttons named 1 to 40, each with a text child named Level N that holds N. number
		// is declared inside the loop, so every listener passes its own level's Text to PlayLevel.
		for(int level = 1; level <= 40; level++) {
			GameObject button = Child(level.ToString(), menu.levels);
			Text number = Label("Level " + level, button, level.ToString());
			button.AddComponent<Image>();
			button.AddComponent<Button>().onClick.AddListener(() => menu.PlayLevel(number));
			button.AddComponent<LockButton>().lockImage = new Sprite();
		}
		// Both panels have a button named Back, and click takes the first match that Find returns.
		AddButton("Back", menu.levels, menu.GoBack);
		AddButton("Endless", menu.gameMode, menu.EndlessMode);
		// Career switches panels here directly: it shows the level grid and hides the mode panel.
		AddButton("Career", menu.gameMode, () => {
			menu.levels.SetActive(true);
			menu.gameMode.SetActive(false);
		});
		AddButton("Back", menu.gameMode, menu.GoBack);
	}

	static void PlayScene () {
		// The table outlives scenes, so each build clears the previous play scene's entries first.
		touchButtons.Clear();
		GameObject prefabs = new GameObject("Prefabs");
		// Templates under this inactive object don't run, since the host only runs scripts whose
		// object is active in the hierarchy.
		prefabs.SetActive(false);

		GameObject gui = new GameObject("GUI");
		Animator animator = gui.AddComponent<Animator>();
		GameManager manager = gui.AddComponent<GameManager>();
		manager.playGUI = Child("Play GUI", gui);
		manager.scoreText = Label("Score", manager.playGUI);
		manager.distanceText = Label("Distance", manager.playGUI);
		manager.speedText = Label("Speed", manager.playGUI);
		manager.timerText = Label("Time", manager.playGUI);
		AddButton("Pause", manager.playGUI, () => manager.PauseGame(true));
		manager.missionText = Label("Mission", gui);
		manager.pauseGUI = Child("Pause GUI", gui);
		Label("Paused", manager.pauseGUI, "PAUSED");
		AddButton("Resume", manager.pauseGUI, manager.ResumeGame);
		AddButton("Restart", manager.pauseGUI, manager.ReloadGame);
		AddButton("Menu", manager.pauseGUI, manager.MainMenu);
		manager.pauseGUI.SetActive(false);

		GameObject results = Child("Results", gui);
		manager.score_gameover = Label("Result Score", results);
		manager.distance_gameover = Label("Result Distance", results);
		manager.highSpeedTime_gameover = Label("Result High Speed Time", results);
		manager.mission_gameover = Label("Result Mission", results);
		manager.awardDistanceText = Label("Award Distance", results);
		manager.awardSpeedText = Label("Award High Speed", results);
		manager.awardMission = Label("Award Mission", results);
		manager.awardTotal = Label("Award Total", results);
		AddButton("Restart", results, manager.ReloadGame);
		AddButton("Menu", results, manager.MainMenu);
		manager.nextButton = AddButton("Next", results, manager.NextLevel);
		manager.nextButton.interactable = false;
		AddButton("Share", results, manager.ShareGame);

		GameObject countdown = new GameObject("Countdown", typeof(RectTransform));
		countdown.transform.parent = gui.transform;
		countdown.AddComponent<Text>();
		countdown.AddComponent<GOScript>();

		// City, desert and rain are separate roots, not under Prefabs.
		manager.cityPrefabs = new[] { new GameObject("City") };
		manager.desertPrefabs = new[] { new GameObject("Desert") };
		manager.rainPrefab = new GameObject("Rain");
		manager.checkpointPrefab = Gate<CheckpointTrigger>("Checkpoint", prefabs);
		manager.finishpointPrefab = Gate<FinishpointTrigger>("Finish", prefabs);

		// The bike starts between two lanes, inside the first checkpoint.
		GameObject bike = new GameObject("Bike");
		bike.tag = "Player";
		bike.transform.position = new Vector3(1, 1.6f, 0);
		bike.AddComponent<Rigidbody>();
		// The capsule lies along z (direction 2), 14 long with radius 1, so it spans z -7 to 7
		// around the bike.
		CapsuleCollider body = bike.AddComponent<CapsuleCollider>();
		body.radius = 1;
		body.height = 14;
		body.direction = 2;
		BikeRide ride = bike.AddComponent<BikeRide>();
		ride.engine = new Engine();
		ride.guiAnimator = animator;
		ride.needle = Child("Needle", manager.playGUI).transform;
		manager.engineSound = Add<AudioSource>("Engine Sound", bike).gameObject.AddComponent<EngineSound>();
		Add<AudioSource>("Crash Sound", bike).gameObject.AddComponent<CrashSound>();
		Add<HandleScript>("Handle", bike);

		// The cameras ride 3.4 above and 5.8 behind the bike.
		GameObject cameras = Child("Cameras", bike, 0, 3.4f, -5.8f);
		cameras.AddComponent<BoxCollider>();
		ride.cameras = cameras.transform;
		ride.cameraKick = cameras.AddComponent<CameraKick>();
		ride.cameraKick.bikeCamera = Child("Bike Camera", cameras);
		ride.cameraKick.mainCamera = Child("Main Camera", cameras).transform;
		ride.cameraKick.crack = Add<Image>("Crack", prefabs).gameObject;
		// The traffic trigger sits 40 behind the bike and is the same 120 by 20 by 40 box as every
		// other trigger.
		Trigger("Traffic Trigger", bike, -40).tag = "BikeTrafficTrigger";
		// Speed and Brake get no Button; hold calls their actions straight from this table.
		touchButtons[Child("Speed", manager.playGUI)] = new UnityAction[] { ride.SpeedPressed, ride.SpeedReleased };
		touchButtons[Child("Brake", manager.playGUI)] = new UnityAction[] { ride.BrakePressed, ride.BrakeReleased };

		new GameObject("Traffic").AddComponent<TrafficManager>().carPrefabs = new[] { Car(prefabs) };
		// Road 2 begins one RoadLength after Road 1, at -100 + 4714.05 = 4614.05.
		Road("Road 1", -100);
		Road("Road 2", -100 + RoadLength);
		new GameObject("Rotator").AddComponent<Rotator>();
	}

	/// <summary>
	/// A checkpoint or finish: a parent with a trigger child, too deep to be jumped in one frame.
	/// </summary>
	static GameObject Gate<T> (string name, GameObject prefabs) where T : MonoBehaviour, new() {
		GameObject gate = Child(name, prefabs);
		Trigger("Trigger", gate, 0).gameObject.AddComponent<T>();
		return gate;
	}

	/// <summary>
	/// Every trigger is a box 120 wide, 20 high and 40 deep, centred at z along its parent.
	/// </summary>
	static BoxCollider Trigger (string name, GameObject parent, float z) {
		BoxCollider trigger = Add<BoxCollider>(name, parent);
		trigger.transform.localPosition = new Vector3(0, 0, z);
		trigger.isTrigger = true;
		trigger.size = new Vector3(120, 20, 40);
		return trigger;
	}

	/// <summary>
	/// Lanes are at x -26, -8, 10 and 28; the walls stand beyond them, where the side sensors
	/// find them.
	/// </summary>
	static void Road (string name, float z) {
		GameObject road = new GameObject(name);
		road.transform.position = new Vector3(0, 0, z);
		// The walls are 4 wide, so their inner faces are at -35 and 37, past the outer lanes at
		// -26 and 28.
		foreach(float x in new[] { -37f, 39f }) {
			BoxCollider wall = Add<BoxCollider>("Wall", road);
			wall.tag = "Walls";
			// The centre sits half a length in, so each wall runs from the road's z to z +
			// RoadLength.
			wall.transform.localPosition = new Vector3(x, 0, RoadLength / 2);
			wall.size = new Vector3(4, 20, RoadLength);
		}
		// The centre is 20 short of the end and the box is 40 deep, so the trigger reaches exactly
		// to the road's end.
		Trigger("Player Trigger", road, RoadLength - 20).gameObject.AddComponent<PlayerTrigger>();
	}

	static GameObject Car (GameObject prefabs) {
		GameObject car = Child("Car", prefabs);
		car.tag = "TrafficCar";
		car.AddComponent<AudioSource>();
		// The body is 8 wide, 4 high and 20 long, spanning x -4 to 4 and z -10 to 10.
		car.AddComponent<BoxCollider>().size = new Vector3(8, 4, 20);
		CarScript script = car.AddComponent<CarScript>();
		// The front sensor sits 10.5 ahead, just past the nose at 10; the side sensors at x ±4.5
		// face outward by yaw ±90, just past the sides at ±4; the forward pair sit 18 to either
		// side, one lane spacing, facing ahead.
		script.frontSensor = Sensor("Front Sensor", car, 0, 10.5f, 0);
		script.rightSensor = Sensor("Right Sensor", car, 4.5f, 0, 90);
		script.leftSensor = Sensor("Left Sensor", car, -4.5f, 0, -90);
		script.rightForwardSensor = Sensor("Right Forward Sensor", car, 18, 0, 0);
		script.leftForwardSensor = Sensor("Left Forward Sensor", car, -18, 0, 0);
		script.brakeLights = Child("Brake Lights", car);
		Add<MeshRenderer>("Left Indicator", car).gameObject.AddComponent<LeftIndicator>();
		Add<MeshRenderer>("Right Indicator", car).gameObject.AddComponent<RightIndicator>();
		Add<WheelScript>("Front Wheel", car);
		Add<WheelScript>("Back Wheel", car);
		return car;
	}

	static CarSensor Sensor (string name, GameObject car, float x, float z, float yaw) {
		CarSensor sensor = Add<CarSensor>(name, car);
		sensor.transform.localPosition = new Vector3(x, 1, z);
		sensor.transform.localRotation = Quaternion.Euler(0, yaw, 0);
		return sensor;
	}

	/// <summary>
	/// Every helper ends here: a named object under parent at a local position, the origin by
	/// default.
	/// </summary>
	static GameObject Child (string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, z);
		return child;
	}

	static T Add<T> (string name, GameObject parent) where T : Component, new() {
		return Child(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The empty default keeps a label off the screen until its text is filled.
	/// </summary>
	static Text Label (string name, GameObject parent, string text = "") {
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// The button is returned so a caller can keep it, as the Next button is kept.
	/// </summary>
	static Button AddButton (string name, GameObject parent, UnityAction onClick) {
		Button button = Add<Button>(name, parent);
		button.onClick.AddListener(onClick);
		return button;
	}
}
