/*
 * Reports the finish to the GameManager when the player enters, then deactivates the parent
 * object.
 */
using UnityEngine;

public class FinishpointTrigger : MonoBehaviour {

	void OnTriggerEnter (Collider col) {

		if(col.tag=="Player")
		{
			FindObjectOfType<GameManager>().FinishpointReached();
			gameObject.transform.parent.gameObject.SetActive(false);
		}
	}
}
