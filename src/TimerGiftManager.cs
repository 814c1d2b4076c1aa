using System;
using UnityEngine;

public class TimerGiftManager : MonoBehaviour
{
    public static TimerGiftManager instance;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        RefreshTimer();
    }

    /// <summary>
    /// The gift is available once its time has come, and at the first start when no time is kept.
    /// </summary>
    public void RefreshTimer()
    {
        TimeSpan left = TimeSpan.Zero;
        if (PlayerPrefs.HasKey("NextGiftTime"))
        {
            left = new DateTime(long.Parse(PlayerPrefs.GetString("NextGiftTime"))) - DateTime.UtcNow;
        }
        if (left < TimeSpan.Zero)
        {
            left = TimeSpan.Zero;
        }

        foreach (DiamondsGiftButton button in FindObjectsOfType<DiamondsGiftButton>())
        {
            button.Refresh(left.ToString(@"hh\:mm\:ss"), left == TimeSpan.Zero);
        }
    }

    public void IncTimer(float hours)
    {
        PlayerPrefs.SetString("NextGiftTime", DateTime.UtcNow.AddHours(hours).Ticks.ToString());
        RefreshTimer();
    }
}
