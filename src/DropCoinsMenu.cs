/*
 * Spawns a given number of falling coins at random spots above the view; each coin then moves and
 * removes itself.
 */
using UnityEngine;

public class DropCoinsMenu : MonoBehaviour
{
    public RectTransform prefabDropCoin;

    void Start()
    {
    }

    public void AddedCoins(int count)
    {
        for (int i = 0; i < count; i++)
        {
            RectTransform coin = Instantiate(prefabDropCoin, transform);
            // Random.Range with ints excludes the maximum, so x spans -1000 to 999 and y spans 200
            // to 999.
            coin.anchoredPosition = new Vector2(Random.Range(-1000, 1000), Random.Range(200, 1000));
        }
    }
}
