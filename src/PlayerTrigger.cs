/*
 * When a collider tagged Player enters this trigger, moves the parent 9428.1 units forward along
 * z, keeping x and y.
 */
using UnityEngine;

public class PlayerTrigger : MonoBehaviour {
	
	void OnTriggerEnter (Collider col) {
		if(col.tag == "Player"){
			transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, transform.parent.position.z + 9428.1f);
		}
	}
}
