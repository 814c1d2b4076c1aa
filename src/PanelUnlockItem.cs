/*
 * A popup that announces a newly unlocked weapon or helmet. Each overload shows the matching icon,
 * builds the description from the item's unlock requirement, and triggers the show animation. The
 * two overloads differ only in which icon they show.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelUnlockItem : MonoBehaviour
{
    public Image imageIconHelmet;
    public Image imageIconWeapon;
    public Text textDescription;
    private Animator animator;

    void Start()
    {
        // The animator is cached here, so UnlockItem must run after Start or the trigger call has
        // no animator.
        animator = GetComponent<Animator>();
    }

    public void UnlockItem(WeaponInfo info)
    {
        imageIconHelmet.gameObject.SetActive(false);
        imageIconWeapon.gameObject.SetActive(true);
        imageIconWeapon.sprite = info.iconSprite;
        // description acts as a format string: {0} gets the player's current progress for the
        // requirement type and {1} the required price. For example, "{0}/{1}" with best score 40
        // and price 100 gives "40/100".
        if(info.priceType == PriceType.BestScore)
        {
            string txt = string.Format(info.description, ScoresManager.instance.GetBestScore(), info.price);
            textDescription.text = txt;
        }
        else if(info.priceType == PriceType.Hearts)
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
            // Other price types use the text unchanged, so any placeholders stay literal.
            textDescription.text = info.description;
        }
        animator.SetTrigger("show");
    }

    /// <summary>
    /// Same flow as the weapon overload, with the helmet icon shown and the weapon icon hidden.
    /// </summary>
    public void UnlockItem(HelmetInfo info)
    {
        imageIconHelmet.gameObject.SetActive(true);
        imageIconWeapon.gameObject.SetActive(false);
        imageIconHelmet.sprite = info.iconSprite;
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
        animator.SetTrigger("show");
    }

    private void Update()
    {
        // Pressing M replays the show animation with whatever content was last set.
        if(Input.GetKeyDown(KeyCode.M))
        {
            animator.SetTrigger("show");
        }
    }
}
