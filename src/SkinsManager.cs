/*
 * Holds the weapon, helmet and buster lists and whether each item is open. Open flags persist in
 * PlayerPrefs as OpenWeapon, OpenHelmet or OpenBuster plus the item name. TryUnlockSomething opens
 * items whose score, heart or head-hit price is met, and shows unlocked weapons and helmets on the
 * panel. Coin-priced busters open only through BuySkinBuster, which spends the coins. Opening a
 * buster refreshes every shop cell.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinsManager : MonoBehaviour
{
    public static SkinsManager instance;

    public List<WeaponInfo> weapons = new List<WeaponInfo>();
    public List<HelmetInfo> helmets = new List<HelmetInfo>();
    public List<BusterInfo> busters = new List<BusterInfo>();
    public string selectedHelmet;
    public PanelUnlockItem panelUnlockItem;

    void Awake()
    {
        instance = this;

        // Items opened in an earlier game stay open.
        foreach (WeaponInfo info in weapons)
            info.isOpen |= PlayerPrefs.GetInt("OpenWeapon" + info.name) == 1;
        foreach (HelmetInfo info in helmets)
            info.isOpen |= PlayerPrefs.GetInt("OpenHelmet" + info.name) == 1;
        foreach (BusterInfo info in busters)
            info.isOpen |= PlayerPrefs.GetInt("OpenBuster" + info.name) == 1;
    }

    public WeaponInfo GetWeaponInfo(string name)
    {
        // Find returns the first item with that name, or null when none matches.
        return weapons.Find(info => info.name == name);
    }

    public HelmetInfo GetHelmetInfo(string name)
    {
        return helmets.Find(info => info.name == name);
    }

    /// <summary>
    /// Opens every closed item whose best score, hearts or head hits reached its price; coin prices
    /// are bought instead.
    /// </summary>
    public void TryUnlockSomething()
    {
        foreach (WeaponInfo info in weapons)
        {
            if (!info.isOpen && IsReached(info.priceType, info.price))
            {
                info.isOpen = true;
                PlayerPrefs.SetInt("OpenWeapon" + info.name, 1);
                panelUnlockItem.UnlockItem(info);
            }
        }
        foreach (HelmetInfo info in helmets)
        {
            if (!info.isOpen && IsReached(info.priceType, info.price))
            {
                info.isOpen = true;
                PlayerPrefs.SetInt("OpenHelmet" + info.name, 1);
                panelUnlockItem.UnlockItem(info);
            }
        }
        foreach (BusterInfo info in busters)
        {
            if (!info.isOpen && IsReached(info.priceType, info.price))
            {
                OpenBuster(info);
            }
        }
    }

    public void BuySkinBuster(BusterInfo info)
    {
        // With price 50, 49 coins do nothing, while 50 coins leave 0 and open the buster.
        if (CoinsManager.instance.countCoins >= info.price)
        {
            CoinsManager.instance.IncCoins(-info.price);
            OpenBuster(info);
        }
    }

    private void OpenBuster(BusterInfo info)
    {
        info.isOpen = true;
        PlayerPrefs.SetInt("OpenBuster" + info.name, 1);
        foreach (ShopBusterCell cell in FindObjectsOfType<ShopBusterCell>())
        {
            cell.RefreshButton();
        }
    }

    private bool IsReached(PriceType priceType, int price)
    {
        if (priceType == PriceType.BestScore)
            return ScoresManager.instance.GetBestScore() >= price;
        if (priceType == PriceType.Hearts)
            return ScoresManager.instance.GetCountHearts() >= price;
        if (priceType == PriceType.HeadHits)
            return ScoresManager.instance.GetCountHeadHits() >= price;
        // Coins prices are never reached here, so coin items open only when bought.
        return false;
    }
}
