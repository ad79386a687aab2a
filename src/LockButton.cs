/*
 * Locks a level button whose label number is above the saved unlocked level. With unlocked at 3, a
 * button labelled 4 gets the lock sprite and is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockButton : MonoBehaviour {

	public Sprite lockImage;

	void Start () {

		if(PlayerPrefs.GetInt("unlocked")<int.Parse(GetComponentInChildren<Text>().text))
		{
			GetComponent<Image>().sprite=lockImage;
			GetComponentInChildren<Text>().enabled=false;
			GetComponent<Button>().interactable=false;
		}
	}
	

	void Update () {
	
	}
}
