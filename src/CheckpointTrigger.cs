/*
 * Reports a checkpoint to the GameManager when the player enters, then deactivates the parent
 * object.
 */
using UnityEngine;

public class CheckpointTrigger : MonoBehaviour {

	void OnTriggerEnter (Collider col) {

		if(col.tag=="Player")
		{
			FindObjectOfType<GameManager>().CheckpointReached();
			gameObject.transform.parent.gameObject.SetActive(false);
		}
	}
}
