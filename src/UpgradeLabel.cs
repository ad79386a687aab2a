/*
 * Shows the sprite for the upgrade level stored under correspondingKey, resizing the Image to the
 * sprite's native size at Start and every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeLabel : MonoBehaviour
{
	public string correspondingKey;
	public Sprite[] spriteArray;
	Image image;
	// Use this for initialization
	void Start ()
	{
		image = GetComponent<Image> ();

		int upgradeLevel = PlayerPrefs.GetInt (correspondingKey);
		// The level indexes spriteArray directly, so it needs one sprite per level starting at 0.
		image.sprite = spriteArray[upgradeLevel];
		image.SetNativeSize ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		var upgradedLevel = PlayerPrefs.GetInt (correspondingKey);
		image.sprite = spriteArray[upgradedLevel];
		image.SetNativeSize ();
	}
}
