/*
 * Casts a ray forward from the sensor, up to 100 units, each time ReadSensor is called and stores
 * the hit's tag and distance until the next call. A miss clears the tag and sets distance to 0,
 * which callers read as clear. Speed fields change only on TrafficCar hits and otherwise keep
 * earlier values.
 */
using UnityEngine;

public class CarSensor : MonoBehaviour {

	[HideInInspector]
	public float objectDistance = 0;
	[HideInInspector]
	public float objectSpeed = 0;
	[HideInInspector]
	public float objectMaxSpeed = 0;
	[HideInInspector]
	public string colliderTag = "";

	public void ReadSensor() {
		RaycastHit hit;
		
		if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 100)) {
			Debug.DrawLine(transform.position, hit.point);
			
			colliderTag = hit.collider.tag;
			objectDistance = hit.distance;
			if(hit.collider.tag == "TrafficCar") {
				// Expects every TrafficCar-tagged collider's object to carry a CarScript.
				objectSpeed = hit.collider.gameObject.GetComponent<CarScript>().speed;
				objectMaxSpeed = hit.collider.gameObject.GetComponent<CarScript>().maxSpeed;
			}
		} else {
			colliderTag = "";	
			objectDistance = 0;
		}
	}
	
	void Update () {
		
	}
}
