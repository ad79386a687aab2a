/*
 * Serializable engine numbers embedded in BikeRide. Speeds are base values that BikeRide
 * multiplies by MPStoKMH, and its Awake rescales maxSpeed, acceleration and sensitivity.
 */
using UnityEngine;
using System;

[Serializable]
public class Engine {
	public float minSpeed 		= 50f;
	public float currentSpeed   = 30f;
	public float brakeSpeed 	= 40f;
	public float maxSpeed 		= 200f;
	public float acceleration 	= .5f;
	public float sensitivity 	= .4f;
}
