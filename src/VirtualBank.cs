/*
 * Keeps a coin balance in PlayerPrefs under "CASH" and saves after each write; every member is
 * static apart from the lazily created Instance, which holds no state.
 */
using UnityEngine;

public class VirtualBank
{
    private static VirtualBank _instance;
    public static VirtualBank Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new VirtualBank();
            }
            return _instance;
        }
    }

    public static void DepositCash(int cash)
    {
        // An unsaved key reads as 0, so the first deposit starts from zero.
        var _cash = PlayerPrefs.GetInt("CASH");
        _cash += cash;
        PlayerPrefs.SetInt("CASH", _cash);
	PlayerPrefs.Save ();
    }

    public static bool WithdrawCash(int cash)
    {
        var isSufficientCash = false;
        var currCash = PlayerPrefs.GetInt("CASH");
        if (currCash >= cash)
        {
            currCash -= cash;
            isSufficientCash = true;
        }

        // The balance is written back even when too low, where it stays unchanged; a false return
        // means nothing was taken.
        PlayerPrefs.SetInt("CASH", currCash);
	PlayerPrefs.Save ();
        return isSufficientCash;
    }

    public static int CurrentBalance
    {
        get { return PlayerPrefs.GetInt("CASH"); }
    }
}
