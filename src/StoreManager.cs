/*
 * Copies the VirtualBank balance into a Text label on every physics step.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour
{
    public Text coinsText;

    private void FixedUpdate()
    {
        this.coinsText.text = VirtualBank.CurrentBalance.ToString();
    }
}
