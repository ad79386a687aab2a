/*
 * Shows a countdown of 1, 2, 3 and then G O ! in a label, growing each for one second, and then
 * destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GOScript : MonoBehaviour {

	RectTransform rectTransform;
	Vector3 scale;
	string message="1";
	float waitTime;
	// Use this for initialization
	void Start () {
	
		rectTransform=GetComponent<RectTransform>();
		scale=new Vector3(1,1,1);
	}
	
	// Update is called once per frame
	void Update () {

		waitTime+=Time.deltaTime;
		if(waitTime<1)
		{
			// Adds half a unit per second, so the scale nears 1.5 before it resets to 1.
			scale.x+=(Time.deltaTime/2);
			scale.y+=(Time.deltaTime/2);
		}
		else
		{
			waitTime=0;
			scale.x=1;
			scale.y=1;
			if(message.Equals("1"))
			{
				message="2";
			}
			else if(message.Equals("2"))
			{
				message="3";
			}
			else if(message.Equals("3"))
			{
				message="G O !";
				// This is scheduled only once, because no branch matches after G O !.
				Destroy(gameObject,0.9f);
			}
		}
		rectTransform.localScale=scale;
		GetComponent<Text>().text=message;

	}
}
