/*
 * Buys one level of the upgrade stored in PlayerPrefs under correspondingKey. Clicked charges
 * Upgrades.Costs at the current level through VirtualBank and raises the level up to 4; with too
 * little cash it shows errorDialoge instead. Update labels the button with the next cost, or with
 * a check mark once level 4 is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : MonoBehaviour
{
    public string correspondingKey;

    public Text correspondingText;

    public GameObject errorDialoge;

    public void Clicked()
    {
        int currentIndex = PlayerPrefs.GetInt(correspondingKey);

        int currentCost = Upgrades.Costs[currentIndex];

        if (VirtualBank.CurrentBalance >= currentCost)
        {

            int newIndex = currentIndex + 1;

            // Balance is checked before the cap, so at level 4 with enough cash nothing happens
            // and no error shows.
            if (newIndex > 4)
            {
                //max upgrade level is reached 					
                return;
            }
            else
            {
                // The new level is saved first, then the cost is withdrawn, which the balance test
                // above has already covered.
                PlayerPrefs.SetInt(correspondingKey, newIndex);
			PlayerPrefs.Save ();
                VirtualBank.WithdrawCash(currentCost);
            }
        }
        else
        {
            errorDialoge.SetActive(true);
            Debug.Log("Low Balance");
        }
    }

    void Update()
    {
        var upgradedLevel = PlayerPrefs.GetInt(correspondingKey);
        if (upgradedLevel > 3)
        {
            correspondingText.text = "✓";
            return;
        }

        correspondingText.text = Upgrades.Costs[upgradedLevel].ToString();

    }
}
