/*
 * Describes one helmet skin: texts, icon, price and its kind, open flag, prefab, health and extra
 * gold percentage.
 */
using UnityEngine;

[System.Serializable]
public class HelmetInfo
{
    public string name;
    public Sprite iconSprite;
    public string description;
    public PriceType priceType;
    public int price;
    public bool isOpen;
    public Helmet prefab;
    public int health;
    public int addedPercentageGold;
}
