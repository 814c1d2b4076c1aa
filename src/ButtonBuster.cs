/*
 * A UI button that spawns one buster item under the player ragdoll and then locks itself for a
 * reload period. Refresh stores the item data and schedules the show animation after a delay.
 * Click creates and activates the item, dims the icon and starts the countdown. Update drains the
 * timer each frame, drives the radial fill and the number, and restores the button when the timer
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBuster : MonoBehaviour
{
    public Image imageIcon;
    public Text textTimer;
    public Image imageReload;
    private Color colorBkg;
    private BusterInfo info;
    private bool isReloading;
    private float timerReloading;

    void Start()
    {
        textTimer.gameObject.SetActive(false);
        imageReload.gameObject.SetActive(false);
    }

    public void Refresh(BusterInfo value, float delayShow)
    {
        info = value;

        imageIcon.sprite = info.iconSprite;


        Invoke("Show", delayShow);
    }

    private void Show()
    {
        GetComponent<Animator>().SetTrigger("show");
    }

    public void Click()
    {
        // Clicks during a reload are ignored, so at most one item spawns per reload period.
        if (isReloading == true) return;

        BaseBuster buster = Instantiate(info.prefab, GamePlayManager.instance.ragdollPlayer.transform);
        buster.transform.localPosition = Vector3.zero;
        buster.Activate();

        isReloading = true;
        timerReloading = info.reloadingTime;
        imageIcon.color = new Color(1f, 1f, 1f, 0.3f);
        textTimer.gameObject.SetActive(true);
        imageReload.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (isReloading == true)
        {
            timerReloading -= Time.deltaTime;
            // The fill runs from 1 at the start down to 0; for example, 1.5 seconds left of 3
            // gives 0.5.
            float percent = timerReloading / info.reloadingTime;
            // The cast truncates, so 2.7 seconds left shows as "2" and the last second shows "0".
            textTimer.text = "" + (int)timerReloading;
            imageReload.fillAmount = percent;

            // Hiding the timer and fill in the same frame the timer crosses zero means a negative
            // value is never visible.
            if (timerReloading <= 0f)
            {
                isReloading = false;
                textTimer.gameObject.SetActive(false);
                imageReload.gameObject.SetActive(false);
                imageIcon.color = new Color(1f, 1f, 1f, 1f);
            }
        }
    }
}
