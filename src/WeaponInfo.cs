/*
 * A serializable plain record of one weapon's display, price and prefab data, with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class WeaponInfo
{
    public string name;
    public Sprite iconSprite;
    public string description;
    public PriceType priceType;
    public int price;
    public bool isOpen;
    public Spear prefab;
}
