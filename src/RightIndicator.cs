/*
 * Blinks the MeshRenderer while switched on: it is hidden at Start, then each 0.7 s cycle shows it
 * for 0.3 s.
 */
using UnityEngine;

public class RightIndicator : MonoBehaviour {

	MeshRenderer renderer;

	public bool isOn;

	// Use this for initialization
	void Start () {
		renderer = this.gameObject.GetComponent<MeshRenderer>();
		renderer.enabled = false;
	}

	public void SetIndicatorOn(bool on){
		if(on){
			// The isOn check keeps repeated calls from stacking extra repeating invocations.
			if(isOn == false){
				isOn = true;
				InvokeRepeating("TurnOn", 0f, 0.7f);
			}
		}
		else{
			CancelInvoke("TurnOn");
			isOn = false;			
		}
	}

	void TurnOn(){
		renderer.enabled = true;
		Invoke("TurnOff", 0.3f);
	}

	void TurnOff(){
		renderer.enabled = false;
	}
}
