/*
 * Declares two enums: four RoadLane values ordered left to right and four GameMode values.
 */
using UnityEngine;

public enum RoadLane{
	Left,
	MiddleLeft,
	MiddleRight,
	Right
}

public enum GameMode{	
	Endless, 
	TimeTrial,
	Career,
	FreeRide,
}
