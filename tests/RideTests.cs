/*
 * Plays rides from a fresh Game.Start through Scenes.Do commands that hold a control, wait, tilt
 * or press a key for a span of seconds, and checks speed, position, crashes, payouts, pause,
 * traffic and the countdown through the game's objects, its static flags and PlayerPrefs.
 * Game.Place moves a car into a lane ahead of the bike when a test needs a crash, and Host.Frame
 * steps single frames where a test watches each one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RideTests {
	[Fact]
	public void CareerLevelPaysAtTheFinishUnlocksTheNextAndGoesOn () {
		Game.Start();
		Game.Ride("1");
		GameManager manager = Game.Find<GameManager>();
		Scenes.Do("hold Speed 100");
		Assert.True(manager.levelComplete);
		// Each term is truncated to int on its own before the 500 bonus is added: distance 10.3
		// and highSpeedTime 2.1 give 51 + 10 + 500 = 561.
		Assert.Equal((int)(manager.distance * 5) + (int)(manager.highSpeedTime * 5) + 500, VirtualBank.CurrentBalance);
		Assert.Equal(2, PlayerPrefs.GetInt("unlocked"));
		Assert.True(manager.nextButton.interactable);
		Assert.Contains("Result Mission: YES", Scenes.Screen());
		Assert.Contains("Award Total: " + VirtualBank.CurrentBalance, Scenes.Screen());

		Scenes.Do("click Next");
		Assert.Equal(2, GameManager.currentLevel);
		Assert.False(Game.Find<GameManager>().levelComplete);
	}

	[Fact]
	public void LastLevelPlacesItsFinishAndEndsWhenTimeRunsOut () {
		Game.Start();
		PlayerPrefs.SetInt("unlocked", 40);
		Game.Ride("40");
		// The expected z is 6 × 2 × 2.5 × 5200 = 156000.
		Assert.Equal(6 * 2 * 2.5f * 5200, Game.Find<FinishpointTrigger>().transform.position.z);
		string screen = Scenes.Do("wait 26");
		Assert.Contains("Mission: TIME'S UP", screen);
		Assert.Contains("Result Mission: NO", screen);
	}

	[Fact]
	public void EndlessRideHasNoTimeLimitAndEndsAtTheFirstCrash () {
		Game.Start();
		BikeRide ride = Game.Ride("Endless");
		GameManager manager = Game.Find<GameManager>();
		Scenes.Do("hold Speed 3");
		Assert.False(BikeRide.gameOver);

		// A car put in lane x = 1, 100 ahead of the bike, is expected to be hit during the next
		// hold.
		Game.Place(Game.Find<CarScript>(), 1, ride.transform.position.z + 100);
		Assert.Contains("Mission: GAME OVER", Scenes.Do("hold Speed 2"));
		// A destroyed object converts to false through Object's bool operator, so this checks that
		// the bike was destroyed.
		Assert.False(ride);
		// No 500 bonus here, unlike a finished career level.
		Assert.Equal((int)(manager.distance * 5) + (int)(manager.highSpeedTime * 5), VirtualBank.CurrentBalance);
	}

	[Fact]
	public void RidingAcceleratesCoastsBrakesAndSteers () {
		Game.Start();
		BikeRide ride = Game.Ride("Endless");
		Scenes.Do("hold Speed 3");
		float top = ride.engine.currentSpeed;
		Assert.True(top > 200);
		Assert.NotEqual(0, ride.needle.localEulerAngles.z);
		Assert.True(Game.Find<EngineSound>().GetComponent<AudioSource>().pitch > 0.7f);
		Scenes.Do("wait 1");
		float released = ride.engine.currentSpeed;
		Scenes.Do("wait 2");
		float coasted = ride.engine.currentSpeed;
		Assert.True(coasted < released);
		Scenes.Do("hold Brake 1");
		Assert.True(ride.engine.currentSpeed < coasted);

		Scenes.Do("tilt 0.05");
		Scenes.Do("wait 0.5");
		Assert.True(ride.transform.position.x > 1.5f);

		// After the platform is set to LinuxPlayer, the Vertical input axis is expected to raise
		// the speed.
		Scenes.Do("platform LinuxPlayer");
		float slow = ride.engine.currentSpeed;
		Scenes.Do("axis Vertical 1");
		Scenes.Do("wait 1");
		Assert.True(ride.engine.currentSpeed > slow);
	}

	[Fact]
	public void CareerCrashFreezesTheBikeFiveSecondsThenItRidesOnOrRestarts () {
		Game.Start();
		BikeRide ride = Game.Ride("1");
		Scenes.Do("hold Speed 3");
		Game.Place(Game.Find<CarScript>(), 1, ride.transform.position.z + 100);
		Scenes.Do("hold Speed 1");
		Assert.True(BikeRide.playerCrashed);
		Assert.True(ride.cameraKick.transform.parent == null);
		float z = ride.transform.position.z;
		// The crash falls within the 1 s hold, so after these 3 s only 3 to 4 s have passed and
		// the bike must still be frozen.
		Scenes.Do("hold Speed 3");
		Assert.Equal(z, ride.transform.position.z);

		// Two more seconds bring it to 5 to 6 s since the crash, past the freeze, so it rides on
		// with the camera reparented.
		Scenes.Do("hold Speed 2");
		Assert.False(BikeRide.playerCrashed);
		Assert.True(ride.transform.position.z > z);
		Assert.Same(ride.transform, ride.cameraKick.transform.parent);

		Scenes.Do("hold Speed 3");
		Game.Place(Game.Find<CarScript>(), 1, ride.transform.position.z + 100);
		Scenes.Do("hold Speed 1");
		Scenes.Do("key Escape");
		Scenes.Do("click Restart");
		ride = Game.Find<BikeRide>();
		Scenes.Do("hold Speed 1");
		Assert.True(ride.transform.position.z > 10);
	}

	[Fact]
	public void TouchingAWallBelowCrashSpeedIsNoCrashAndDrainsSpeedToTheMinimum () {
		Game.Start();
		BikeRide ride = Game.Ride("Endless");
		ride.transform.position = new Vector3(36.5f, 1.6f, 100);
		Scenes.Do("hold Speed 3");
		Assert.False(BikeRide.gameOver);
		Assert.InRange(ride.engine.currentSpeed, 100, 200);
	}

	[Fact]
	public void PauseFreezesTimeAndSoundThenResumesRestartsOrLeaves () {
		Game.Start();
		BikeRide ride = Game.Ride("1");
		AudioSource engine = Game.Find<EngineSound>().GetComponent<AudioSource>();
		Assert.Contains("Paused: PAUSED", Scenes.Do("key Escape"));
		float z = ride.transform.position.z;
		Scenes.Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(z, ride.transform.position.z);
		Assert.False(engine.isPlaying);
		Scenes.Do("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.True(engine.isPlaying);

		Scenes.Do("click Pause");
		// The Pause button does not stop time at once; the test expects the stop within the next
		// 0.5 s.
		Assert.Equal(1, Time.timeScale);
		Scenes.Do("wait 0.5");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("AdsManager.ShowUnityHeyzApAdmob", Game.log.ToString());
		Assert.DoesNotContain("PAUSED", Scenes.Do("click Resume"));
		Assert.Equal(1, Time.timeScale);

		Scenes.Do("key Escape");
		Scenes.Do("click Restart");
		// Restart must destroy the old bike and set the time scale back to 1, which the pause had
		// left at 0.
		Assert.False(ride);
		Assert.Equal(1, Time.timeScale);
		Scenes.Do("key Escape");
		Assert.StartsWith("menu_main", Scenes.Do("click Menu"));
	}

	[Fact]
	public void TrafficBrakesBehindASlowerCarAndMovesPassedCarsAndRoadAhead () {
		Game.Start();
		BikeRide ride = Game.Ride("Endless");
		CarScript[] cars = Object.FindObjectsOfType<CarScript>();
		Game.Place(cars[0], -26, 3000);
		Game.Place(cars[1], -26, 3030);
		cars[1].speed = cars[1].maxSpeed = cars[1].minSpeed = 5;
		float speed = cars[0].speed;
		Scenes.Do("wait 0.2");
		Assert.True(cars[0].brakeLights.activeSelf);
		Assert.True(cars[0].speed < speed);

		Game.Place(cars[2], -8, 60);
		ride.SpeedPressed();
		float z = cars[2].transform.position.z, jump = 0;
		// Frames run until one frame moves the car ahead by 1000 or more, or 250 frames pass; that
		// single jump must be 1400 to 1802.
		for(int frame = 0; frame < 250 && jump < 1000; frame++) {
			Host.Frame();
			jump = cars[2].transform.position.z - z;
			z = cars[2].transform.position.z;
		}
		Assert.InRange(jump, 1400, 1802);

		Transform road = Object.FindObjectsOfType<PlayerTrigger>().First().transform.parent;
		float start = road.position.z;
		// The bike goes 4694.05 past the road's start (9428.1 / 2 − 20), and one frame must move
		// the road ahead by 9428.1.
		ride.transform.position = new Vector3(1, 1.6f, start + 9428.1f / 2 - 20);
		Host.Frame();
		Assert.Equal(start + 9428.1f, road.position.z, 2);
	}

	[Fact]
	public void CountdownShowsOneTwoThreeGoThenGoes () {
		Game.Start();
		Assert.Contains("Countdown: 1", Scenes.Do("click Play") + Scenes.Do("click Endless"));
		// Counts follow at 1.5 s, then each second: 2 at 1.5, 3 at 2.5, G O ! at 3.5, gone by 4.5.
		Assert.Contains("Countdown: 2", Scenes.Do("wait 1.5"));
		Assert.Contains("Countdown: 3", Scenes.Do("wait 1"));
		Assert.Contains("Countdown: G O !", Scenes.Do("wait 1"));
		Assert.DoesNotContain("Countdown", Scenes.Do("wait 1"));
	}
}
