/*
 * Shows either the active or the passive reward-video object, depending on whether the ad manager
 * exists and wants the rewarded button. The check reruns on Start and on every enable.
 */
using UnityEngine;


public class ButtonVideoReward : MonoBehaviour
{
    public GameObject goActive;
    public GameObject goPassive;

    private void Start()
    {
        Refresh();
    }

    private void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        bool canShow = AdmobManager.instance && AdmobManager.instance.NeedShowRewardedButton();
        goActive.SetActive(canShow);
        goPassive.SetActive(!canShow);
    }
}
