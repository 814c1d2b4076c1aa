/*
 * A shop row for one buster. RefreshData stores the item and fills the icon, title and requirement
 * text, then RefreshButton picks the single action object to show. ClickBuyEquip passes unowned
 * items to the skins manager to buy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBusterCell : MonoBehaviour
{
    public Image imageIcon;
    public Text textTitle;
    public Text textDescription;
    public Text textPrice1;
    public Text textPrice2;
    public GameObject goBuy;
    public GameObject goEquip;
    public GameObject goEquiped;
    public GameObject goNotMoney;
    public GameObject goLocked;

    private BusterInfo info;

    void Start()
    {
    }

    public void RefreshData(BusterInfo value)
    {
        info = value;

        imageIcon.sprite = info.iconSprite;
        textTitle.text = info.title;
        // Same format rule as the unlock popup: {0} is current progress and {1} is the price.
        if (info.priceType == PriceType.BestScore)
        {
            string txt = string.Format(info.description, ScoresManager.instance.GetBestScore(), info.price);
            textDescription.text = txt;
        }
        else if (info.priceType == PriceType.Hearts)
        {
            string txt = string.Format(info.description, ScoresManager.instance.GetCountHearts(), info.price);
            textDescription.text = txt;
        }
        else if (info.priceType == PriceType.HeadHits)
        {
            string txt = string.Format(info.description, ScoresManager.instance.GetCountHeadHits(), info.price);
            textDescription.text = txt;
        }
        else
        {
            textDescription.text = info.description;
        }

        // The button state depends on info, so it is redrawn only after info is replaced.
        RefreshButton();
    }

    public void RefreshButton()
    {
        // All five state objects are hidden first, so exactly one ends up visible, chosen by the
        // priority order below.
        goBuy.SetActive(false);
        goEquip.SetActive(false);
        goEquiped.SetActive(false);
        goNotMoney.SetActive(false);
        goLocked.SetActive(false);

        // A match here wins over every later branch, even when the item is also open.
        if(SkinsManager.instance.selectedHelmet == info.name)
        {
            goEquiped.SetActive(true);
        }
        else if (info.isOpen)
        {
            goEquip.SetActive(true);
        }
        else if(info.priceType == PriceType.Coins && CoinsManager.instance.countCoins >= info.price)
        {
            goBuy.SetActive(true);
            textPrice1.text = "" + info.price;
        }
        else if (info.priceType != PriceType.Coins)
        {
            goLocked.SetActive(true);
        }
        else
        {
            goNotMoney.SetActive(true);
            textPrice2.text = "" + info.price;
        }
    }

    public void ClickBuyEquip()
    {
        // Only unowned items go to the skins manager; an owned one just redraws its buttons here.
        if (info.isOpen == false)
        {
            SkinsManager.instance.BuySkinBuster(info);
        }
        else
        {
            RefreshButton();
        }
    }
}
