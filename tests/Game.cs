using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as on a first launch, with its log captured.
/// </summary>
static class Game {
	public static StringWriter log;

	public static string Start () {
		log = new StringWriter();
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(1);
		return Scenes.Start();
	}

	/// <summary>
	/// From the main menu into a ride: "Endless", or a level's number in career.
	/// </summary>
	public static BikeRide Ride (string mode) {
		Scenes.Do("click Play");
		if(mode != "Endless") {
			Scenes.Do("click Career");
		}
		Scenes.Do("click " + mode);
		return Find<BikeRide>();
	}

	public static T Find<T> () where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// Moves a car to lane x, at z.
	/// </summary>
	public static void Place (CarScript car, float x, float z) {
		car.currentX = car.targetX = x;
		car.transform.position = new Vector3(x, 0, z);
	}
}
