/*
 * Sizes two UI bars inside a black bar from upgrade data for the stat named by correspondingKey.
 * The white bar follows the value at index 4 of that stat's Upgrades array. The orange bar follows
 * the value at the level stored in PlayerPrefs under the key, so orange shows current progress
 * against the white top level. Each frame both widths ease toward their targets, white with lerp
 * factor deltaTime*3 and orange with deltaTime*2.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeBar : MonoBehaviour {

	public RectTransform blackBar;
	public RectTransform whiteBar;
	public RectTransform orangeBar;

	public string correspondingKey = string.Empty;

	void OnEnable(){
		
		// On enable both bars start at the same width: black width minus 6, minus 332.5, so a
		// 500-wide black bar gives 161.5.
		var whiteBarWidth = blackBar.sizeDelta.x - 6;
		whiteBarWidth -= 332.5f;
		whiteBar.sizeDelta = new Vector2 (whiteBarWidth , whiteBar.sizeDelta.y);
		orangeBar.sizeDelta = new Vector2 (whiteBarWidth , whiteBar.sizeDelta.y);
	}
	
	// Update is called once per frame
	void Update () {
		
		// A key matching none of the three strings leaves both bars untouched.
		if (correspondingKey.Equals ("SpeedIndex")) {			
			
			var whiteBarWidth = blackBar.sizeDelta.x - 6;
			
			// The width shrinks by 420 times one minus the stat, so a 500-wide black bar and a
			// stat of 0.8 give 494 − 84 = 410.
			whiteBarWidth -= 420 * (1-Upgrades.Speeds [4]);
			
			
			whiteBar.sizeDelta = Vector2.Lerp (whiteBar.sizeDelta, new Vector2 (whiteBarWidth , whiteBar.sizeDelta.y), Time.deltaTime * 3);
			
			
			
			
			var orangeBarWidth = blackBar.sizeDelta.x - 6;
			// The stored level indexes the array directly, and a key not yet saved reads as 0.
			orangeBarWidth -= 420 * (1 - Upgrades.Speeds [PlayerPrefs.GetInt (correspondingKey)]);
			
			// Orange takes its height from the white bar, not from its own size.
			orangeBar.sizeDelta = Vector2.Lerp (orangeBar.sizeDelta, new Vector2 (orangeBarWidth , whiteBar.sizeDelta.y), Time.deltaTime * 2);
		} 
		else if (correspondingKey.Equals ("AccelerationIndex")) {			
			
			var whiteBarWidth = blackBar.sizeDelta.x - 6;
			
			// Same sizing as the speed branch, using the Accelerations array.
			whiteBarWidth -= 420 * (1-Upgrades.Accelerations [4]);
			
			
			whiteBar.sizeDelta = Vector2.Lerp (whiteBar.sizeDelta, new Vector2 (whiteBarWidth , whiteBar.sizeDelta.y), Time.deltaTime * 3);
			
			
			
			
			var orangeBarWidth = blackBar.sizeDelta.x - 6;
			orangeBarWidth -= 420 * (1 - Upgrades.Accelerations [PlayerPrefs.GetInt (correspondingKey)]);
			
			orangeBar.sizeDelta = Vector2.Lerp (orangeBar.sizeDelta, new Vector2 (orangeBarWidth , whiteBar.sizeDelta.y), Time.deltaTime * 2);
		} 
		else if (correspondingKey.Equals ("SensetivityIndex")) {			
			
			var whiteBarWidth = blackBar.sizeDelta.x - 6;
			
			// Same sizing again, using the Sensetivities array.
			whiteBarWidth -= 420 * (1-Upgrades.Sensetivities [4]);
			
			
			whiteBar.sizeDelta = Vector2.Lerp (whiteBar.sizeDelta, new Vector2 (whiteBarWidth , whiteBar.sizeDelta.y), Time.deltaTime * 3);
			
			
			var orangeBarWidth = blackBar.sizeDelta.x - 6;
			orangeBarWidth -= 420 * (1 - Upgrades.Sensetivities [PlayerPrefs.GetInt (correspondingKey)]);
			
			orangeBar.sizeDelta = Vector2.Lerp (orangeBar.sizeDelta, new Vector2 (orangeBarWidth , whiteBar.sizeDelta.y), Time.deltaTime * 2);
		}
	}
}
