using UnityEngine;

public class HandleScript : MonoBehaviour {

	public void ApplySteering (float steering) {

		// Eases the z angle toward steering, taking the shorter way round. x stays fixed at 20 and
		// y at 0.
		transform.localEulerAngles=new Vector3(20,0,Mathf.LerpAngle(transform.localEulerAngles.z	,steering,Time.deltaTime*6));
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
