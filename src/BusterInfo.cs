/*
 * Describes one shop buster: texts, icon, price and its kind, open flag, prefab and reload time.
 */
using UnityEngine;

[System.Serializable]
public class BusterInfo
{
    public string name;
    public string title;
    public Sprite iconSprite;
    public string description;
    public PriceType priceType;
    public int price;
    public bool isOpen;
    public BaseBuster prefab;
    public float reloadingTime;
}
