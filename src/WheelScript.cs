using UnityEngine;

public class WheelScript : MonoBehaviour {
	CarScript carScript;
	// Use this for initialization
	void Start () {
		carScript = gameObject.GetComponentInParent<CarScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Spin rate scales with the parent car's speed, at 20 degrees per second per unit.
		transform.Rotate(Vector3.right * carScript.speed * Time.deltaTime * 20);
	}
}
