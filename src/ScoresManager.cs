/*
 * Stores the best score, the heart count and the head-hit count in PlayerPrefs, reading them again
 * on every call. SkinsManager compares these numbers with item prices to unlock items.
 */
using UnityEngine;

public class ScoresManager : MonoBehaviour
{
    public static ScoresManager instance;

    void Awake()
    {
        instance = this;
    }

    public int GetBestScore()
    {
        return PlayerPrefs.GetInt("BestScore");
    }

    /// <summary>
    /// There is no leaderboard service here, so only the higher score is kept.
    /// </summary>
    public void TrySetBestScoreInLeaderboard(int score)
    {
        if (score > GetBestScore())
        {
            PlayerPrefs.SetInt("BestScore", score);
        }
    }

    public int GetCountHearts()
    {
        return PlayerPrefs.GetInt("CountHearts");
    }

    public void IncCountHearts()
    {
        PlayerPrefs.SetInt("CountHearts", GetCountHearts() + 1);
    }

    public int GetCountHeadHits()
    {
        return PlayerPrefs.GetInt("CountHeadHits");
    }

    /// <summary>
    /// Each call adds one; Ragdoll calls it for head hits on enemies.
    /// </summary>
    public void IncCountHeadHits()
    {
        PlayerPrefs.SetInt("CountHeadHits", GetCountHeadHits() + 1);
    }
}
