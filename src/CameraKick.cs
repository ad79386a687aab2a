/*
 * Produces the crash camera effect. Kick detaches this object, hides the bike camera and spawns a
 * crack effect that is destroyed after 1.3 seconds. It then launches the object with a temporary
 * Rigidbody pushed forward by the speed set before the call. Reset removes that Rigidbody,
 * restores the parent saved in Start and re-enables the bike camera.
 */
using UnityEngine;

public class CameraKick : MonoBehaviour {
	public GameObject crack;
	public GameObject bikeCamera;
	public Transform mainCamera;
	public Transform parentReference;
	public float speed = 100;
	
	void Start () {
		// Turns off collisions between layers 9 and 10 across the whole physics scene.
		Physics.IgnoreLayerCollision(9, 10);
		GetComponent<BoxCollider>().enabled = false;
		parentReference = transform.parent;
	}
	
	public void Reset() {
		Destroy(GetComponent<Rigidbody>());
		transform.parent = parentReference;
		GetComponent<BoxCollider>().enabled = false;
		bikeCamera.SetActive(true);
		transform.localEulerAngles = Vector3.zero;
		
		mainCamera.localEulerAngles = bikeCamera.transform.localEulerAngles;
	}
	
	public void Kick() {
		bikeCamera.SetActive(false);
		transform.parent = null;
		
		GameObject newCrack = Instantiate(crack);
		Destroy(newCrack, 1.3f);
		
		gameObject.AddComponent<Rigidbody>();
		GetComponent<BoxCollider>().enabled = true;
		
		GetComponent<Rigidbody>().angularDrag = 0.5f;
		GetComponent<Rigidbody>().drag = 0.3f;
		GetComponent<Rigidbody>().centerOfMass = new Vector3(-2, 0, 0);
		// The push scales with speed: a speed of 200 applies 50 * 200 = 10000.
		GetComponent<Rigidbody>().AddForce(transform.forward * 50 * speed, ForceMode.Acceleration);
	}
}
