/*
 * Switches a shop page tab button between a selected look (green tint plus a green marker image)
 * and a gray unselected look. SetActive changes only visuals and keeps no state of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonShopPage : MonoBehaviour
{
    public Image imageGreen;
    public Button btn;
    public Color colorGreen;
    public Color colorGray;

    private void Start()
    {
    }

    public void SetActive(bool value)
    {
        if (value == true)
        {
            btn.image.color = colorGreen;
            imageGreen.gameObject.SetActive(true);
        }
        else
        {
            btn.image.color = colorGray;
            imageGreen.gameObject.SetActive(false);
        }
    }
}
