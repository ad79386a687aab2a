using UnityEngine;

public class Rotator : MonoBehaviour {
	public float speed = 10.0f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about local up at speed degrees per second, whatever the frame rate.
		transform.Rotate(Vector3.up * speed * Time.deltaTime);
	}
}
