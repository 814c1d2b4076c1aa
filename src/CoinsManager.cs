/*
 * Keeps the coin count, loading it from the PlayerPrefs key Coins on Awake and writing it back
 * after each change.
 */
using UnityEngine;

public class CoinsManager : MonoBehaviour
{
    public static CoinsManager instance;
    public int countCoins;

    void Awake()
    {
        instance = this;
        countCoins = PlayerPrefs.GetInt("Coins");
    }

    /// <summary>
    /// A negative value spends coins.
    /// </summary>
    public void IncCoins(int value)
    {
        countCoins += value;
        PlayerPrefs.SetInt("Coins", countCoins);
    }
}
