/*
 * Runs one traffic car. It spawns in one of four lanes 18 units apart and drives forward by moving
 * its transform. It brakes when forward raycast sensors see cars, and when its timer expires it
 * may pick an adjacent lane after checking side sensors. A lane change blinks an indicator first,
 * then eases x toward the target. Lane tests compare enum order, and moves to higher lanes add 18
 * to x. Entering the bike's trigger sends the car far ahead along z.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {
	public bool changingLane = false;
	
	AudioSource audio;
	
	public GameObject brakeLights;
	public float yAxis = 0f;
	
	public CarSensor frontSensor;
	public CarSensor rightSensor;
	public CarSensor leftSensor;
	public CarSensor rightForwardSensor;
	public CarSensor leftForwardSensor;
	
	private LeftIndicator leftIndicator;
	private RightIndicator rightIndicator;
	
	public float nextDecisionTime = 20;
	public RoadLane currentLane = RoadLane.MiddleLeft;
	public RoadLane targetLane = RoadLane.MiddleLeft;
	
	public float halfLength = 10;
	
	public float speed = 30;

	public float maxSpeed = 30;
	public float minSpeed = 20;

	public float targetX = -8;

	public float currentX = -8;

	float indicatorTime = 3;
	
	void Awake() {
		audio = GetComponent<AudioSource>();
		audio.volume  = AudioManager.SharedObject().sfxVolume;
		audio.Play();
		
		rightIndicator = gameObject.GetComponentInChildren<RightIndicator>();
		leftIndicator = gameObject.GetComponentInChildren<LeftIndicator>();
		
		
		RoadLane tempRoadLane = RoadLane.Left;
		float tempX = 0;
		
		// The integer Range gives 0 to 4; both 0 and 1 choose Left, so Left is twice as likely as
		// each other lane.
		switch(Random.Range(0,5))
		{
		case 1:
			tempRoadLane = RoadLane.Left;
			tempX = -26;
			break;
			
		case 2:
			tempRoadLane = RoadLane.MiddleLeft;
			tempX = -8;
			break;
		
		case 3:
			tempRoadLane = RoadLane.MiddleRight;
			tempX = 10;
			break;
			
		case 4:
			tempRoadLane = RoadLane.Right;
			tempX = 28;
			break;
			
		default:
			tempRoadLane = RoadLane.Left;
			tempX = -26;
			break;
		}
		
		transform.position = new Vector3(tempX, yAxis ,transform.position.z);
		
		currentX = targetX = transform.position.x;
		
		currentLane = tempRoadLane;
		targetLane = tempRoadLane;
		
		// Gives 5 to 15 above minSpeed; with the default 20 that is 25 to 35.
		maxSpeed = 5 + Random.Range(minSpeed, minSpeed + 10f);
	}
	
	void Update () {
		frontSensor.ReadSensor();
		
		// During a lane change, a car seen by the forward sensor on the target side also triggers
		// braking.
		if(frontSensor.colliderTag == "TrafficCar" && frontSensor.objectDistance < 30) {
			ApplyBrake();
			
		} else {
			Accelerate();
			if(currentLane < targetLane) {
				rightForwardSensor.ReadSensor();
				if(rightForwardSensor.colliderTag == "TrafficCar") {
					ApplyBrake();
				}
			} else if (currentLane > targetLane) {
				leftForwardSensor.ReadSensor();
				if(leftForwardSensor.colliderTag == "TrafficCar") {
					ApplyBrake();
				}
			}
		}
		
		// A distance of 0 means the ray hit nothing within 100. Steering needs 25 plus twice
		// halfLength clear (45 by default); otherwise a second brake step may run this frame.
		if(frontSensor.objectDistance > 25 + (halfLength * 2) || frontSensor.objectDistance == 0) {
			ApplySteer();
		} else {
			ApplyBrake();
		}
		
		transform.Translate(Vector3.forward * speed * Constants.MPStoKMH * Time.deltaTime);
		
		ApplyPositionFix();
		
		nextDecisionTime -= Time.deltaTime;
		
		// Pitch runs from 0.5 at standstill to 1.5 at maxSpeed.
		if(audio)
			audio.pitch= 0.5f + (speed/maxSpeed);
	}
	
	void ApplyPositionFix () {
		transform.position = new Vector3(currentX, transform.position.y, transform.position.z);
	}
	
	void ApplySteer() {
		if(targetLane > currentLane) {
			// The indicator blinks before any move: 3 seconds the first time, then 2 seconds,
			// since the timer is reset to 2 after each finished change.
			indicatorTime -= Time.deltaTime;
			if(indicatorTime > 0) {
				if(rightIndicator != null) {
					rightIndicator.SetIndicatorOn(true);
				}
				
				return;
			}
			
		} else if (targetLane < currentLane) {
			indicatorTime -= Time.deltaTime;
			if(indicatorTime > 0) {
				if(leftIndicator != null) {
					leftIndicator.SetIndicatorOn(true);
				}
				return;
			}
		}
		
		
		// A deltaTime / 2 fraction per frame means an 18-unit move takes about six seconds to come
		// within 1 unit, when the lane is recorded.
		currentX = Mathf.Lerp(currentX, targetX, Time.deltaTime / 2);
		
		if(targetLane != currentLane) {
			if(Mathf.Abs(targetX-currentX) < 1) {
				currentLane = targetLane;
				
				changingLane = false;
				
				if(leftIndicator) {
					leftIndicator.SetIndicatorOn(false);
				}
				
				if(rightIndicator) {
					rightIndicator.SetIndicatorOn(false);
				}
				
				indicatorTime = 2;
			}
		}
	}

	void Accelerate() {
		if(brakeLights) {
			brakeLights.SetActive(false);
		}
		
		if(nextDecisionTime < 0) {
			MakeDecision();
		}
		speed = Mathf.Lerp(speed, maxSpeed, Time.deltaTime * 2);
	}

	bool CanSwitchToRightLane () {
		bool result = false;

		rightSensor.ReadSensor();
		rightForwardSensor.ReadSensor();

		// A distance of 0 counts as clear. A right move needs 30 units ahead, a left move only 20.
		if(rightSensor.objectDistance > 10) {
			if(rightForwardSensor.objectDistance == 0 || rightForwardSensor.objectDistance > 30) {
				result = true;
			}
		}
		return result;
	}
	
	bool CanSwitchToLeftLane () {
		bool result = false;
		
		leftSensor.ReadSensor();
		leftForwardSensor.ReadSensor();
		if(leftSensor.objectDistance > 10) {
			if(leftForwardSensor.objectDistance == 0 || leftForwardSensor.objectDistance > 20) {
				result = true;
			}
		}
		return result;
	}

	void MakeDecision() {
		nextDecisionTime = Random.Range(20f, 40f);
		
		// Range(1, 10) yields 1 to 9, so 4 in 9 decisions try left first. If no test passes, the
		// target stays unchanged but the timer is still reset.
		if(Random.Range(1,10) < 5) {
			if(currentLane == RoadLane.Right && CanSwitchToLeftLane()) {
				targetLane = RoadLane.MiddleRight;
				// targetX shifts by one lane width, e.g. from MiddleLeft at -8 to Left at -26.
				targetX -= 18;
			} else if (currentLane == RoadLane.MiddleRight && CanSwitchToLeftLane()) {
				targetLane = RoadLane.MiddleLeft;
				targetX -= 18;
			} else if (currentLane == RoadLane.MiddleLeft && CanSwitchToLeftLane()) {
				targetLane = RoadLane.Left;
				targetX -= 18;
			} else if (currentLane == RoadLane.Left && CanSwitchToRightLane()) {
				targetLane = RoadLane.MiddleLeft;
				targetX += 18;
			} else if (currentLane == RoadLane.MiddleLeft && CanSwitchToRightLane()) {
				targetLane = RoadLane.MiddleRight;
				targetX += 18;
			} else if (currentLane == RoadLane.MiddleRight && CanSwitchToRightLane()) {
				targetLane = RoadLane.Right;
				targetX += 18;
			}
		} else {
			if(currentLane == RoadLane.Left && CanSwitchToRightLane()) {
				targetLane = RoadLane.MiddleLeft;
				targetX += 18;
			} else if (currentLane == RoadLane.MiddleLeft && CanSwitchToRightLane()) {
				targetLane = RoadLane.MiddleRight;
				targetX += 18;
			} else if (currentLane == RoadLane.MiddleRight && CanSwitchToRightLane()) {
				targetLane = RoadLane.Right;
				targetX += 18;
			} else if (currentLane == RoadLane.Right && CanSwitchToLeftLane()) {
				targetLane = RoadLane.MiddleRight;
				targetX -= 18;
			} else if (currentLane == RoadLane.MiddleRight && CanSwitchToLeftLane()) {
				targetLane = RoadLane.MiddleLeft;
				targetX -= 18;
			} else if (currentLane == RoadLane.MiddleLeft && CanSwitchToLeftLane()) {
				targetLane = RoadLane.Left;
				targetX -= 18;
			}
		}
	}
	
	void ApplyBrake() {
		if(brakeLights) {
			brakeLights.SetActive(true);
		}
		
		if(nextDecisionTime <= 0)
		{
			MakeDecision();
			
			// changingLane is only set true here, not when a decision is made while accelerating.
			changingLane = (currentLane != targetLane);
		}
		speed = Mathf.Lerp(speed, minSpeed, Time.deltaTime * 5);
	}

	void OnTriggerEnter(Collider collider) {
		if(collider.tag == "BikeTrafficTrigger") {
			// Only z moves, by 1400 to 1800, so lane and x are kept.
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Random.Range(1400f, 1800f));
		}
	}
}
