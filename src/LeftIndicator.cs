/*
 * Blinks a mesh while switched on: TurnOn shows it every 0.7 seconds and hides it again 0.3
 * seconds later.
 */
using UnityEngine;

public class LeftIndicator : MonoBehaviour {
	MeshRenderer renderer;
	public bool isOn;
	void Start () {
		renderer= gameObject.GetComponent<MeshRenderer>();
		renderer.enabled=false;
	}

	public void SetIndicatorOn(bool on)
	{
		if(on)
		{
			// This guard keeps repeated on calls from stacking extra repeats.
			if(!isOn)
			{
				isOn = true;
				InvokeRepeating("TurnOn",0,0.7f);
			}
		}
		else
		{
			CancelInvoke("TurnOn");
			isOn = false;
		}
	}

	void TurnOn()
	{
		renderer.enabled=true;
		Invoke("TurnOff",0.3f);
	}

	void TurnOff()
	{
		renderer.enabled=false;
	}
}
