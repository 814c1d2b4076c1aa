/*
 * A gift button whose availability and countdown text are pushed in from outside through Refresh.
 * Clicking while it is available grants coins, advances the gift timer and plays a coin rain.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondsGiftButton : MonoBehaviour
{
    public Text timerForGiftText1;
    public Text timerForGiftText2;
    public int countCoinsGift = 50;
    private bool isAvailable;  // для презентов
    public GameObject goAvailable;
    public GameObject goNotAvailable;

    void Start()
    {
        TimerGiftManager.instance.RefreshTimer();
    }

    public void ClickGift()  // для презентов
    {
        // isAvailable is set only by Refresh, so clicks before the first Refresh do nothing.
        if (isAvailable == true)
        {
            TimerGiftManager.instance.IncTimer(6f);
            CoinsManager.instance.IncCoins(countCoinsGift);
            // The 70 falling coins are only visual and don't track countCoinsGift (50 by default).
            BaseMenu.instance.dropCoinsMenu.AddedCoins(70);
        }
    }

    public void Refresh(string text, bool available)   // для презентов
    {
        isAvailable = available;

        timerForGiftText1.text = text;
        timerForGiftText2.text = text;

        // Either state object may be left unassigned; each is toggled only if present.
        if (goAvailable)
        {
            goAvailable.SetActive(available);
        }
        if(goNotAvailable)
        {
            goNotAvailable.SetActive(!available);
        }
    }
}
