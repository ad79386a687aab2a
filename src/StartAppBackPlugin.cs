/*
 * Loads a StartApp ad at start; when Escape is released, it quits unless the StartApp back handler
 * returns true.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {
	private void Start () {
		StartAppWrapper.loadAd ();
	}

	private void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if(!StartAppWrapper.onBackPressed(gameObject.name)) exit();
		}
	}

	void exit() {
		Application.Quit();
	}
}
