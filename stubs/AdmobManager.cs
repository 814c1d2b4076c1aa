// Plain stand-in for the ad service, which is not rebuilt: it shows no ads and only prints what an ad would show.
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
    public static AdmobManager instance;
    public bool isRewardedVideoReady = true;

    void Awake()
    {
        instance = this;
    }

    public bool NeedShowRewardedButton()
    {
        return isRewardedVideoReady;
    }

    public void ShowVideoRewarded()
    {
        Debug.Log("ad: rewarded video");
    }

    public void TryShowFullscreenAd()
    {
        Debug.Log("ad: fullscreen ad");
    }
}
