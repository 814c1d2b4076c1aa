/*
 * Fills the busters page with one cell per buster at Start and shows page 0. Each later enabling
 * of the menu refreshes the cells' buttons, while the first OnEnable, before Start, finds no cells
 * yet.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopMenu : MonoBehaviour
{
    public ShopBusterCell prefabShopBusterCell;
    public Transform containerCells;
    public ButtonShopPage[] buttonsPages;
    public GameObject[] pages;

    private List<ShopBusterCell> cells = new List<ShopBusterCell>();

    void Start()
    {
        foreach (BusterInfo info in SkinsManager.instance.busters)
        {
            ShopBusterCell cell = Instantiate(prefabShopBusterCell, containerCells);
            cell.RefreshData(info);
            cells.Add(cell);
        }

        ClickPage(0);
    }

    /// <summary>
    /// Coins may have changed since the shop was last shown.
    /// </summary>
    void OnEnable()
    {
        foreach (ShopBusterCell cell in cells)
        {
            cell.RefreshButton();
        }
    }

    public void ClickPage(int index)
    {
        // buttonsPages is indexed with the same i as pages, so it needs at least as many entries;
        // an index such as -1 hides every page.
        for (int i = 0; i < pages.Length; i++)
        {
            buttonsPages[i].SetActive(i == index);
            pages[i].SetActive(i == index);
        }
    }
}
