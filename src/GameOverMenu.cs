/*
 * A game-over screen. Refresh pulls the final score, offers it to the leaderboard, fills the score
 * texts and picks the active or passive reward-video button. The other handlers restart the game,
 * open external store and social pages, request a fullscreen ad and start a rewarded video.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverMenu : MonoBehaviour
{
    public Text textScore;
    public Text textBestScore;
    public GameObject buttonRewardActive;
    public GameObject buttonRewardPassive;

    public void ClickRestart()
    {
        BaseMenu.instance.StateRestart();
    }

    public void ClickRateGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.runner");
    }

    public void ClickFacebook()
    {
        Application.OpenURL("http://facebook.com/examplestudio");
    }

    public void Refresh()
    {
        int score = GamePlayManager.instance.GetScore();
        // The score is offered to the leaderboard before the best score is read for display.
        ScoresManager.instance.TrySetBestScoreInLeaderboard(score);
        textScore.text = "SCORE: " + score;
        textBestScore.text = "BESTSCORE: " + ScoresManager.instance.GetBestScore();
        // With no ad manager present, canShow is false and only the passive button shows.
        bool canShow = AdmobManager.instance && AdmobManager.instance.NeedShowRewardedButton();
        buttonRewardActive.SetActive(canShow);
        buttonRewardPassive.SetActive(!canShow);
    }

    public void AfterShowGameOverMenu()
    {
        if(AdmobManager.instance)
        {
            AdmobManager.instance.TryShowFullscreenAd();
        }
    }

    public void ClickRewardedVideo()
    {
        // The active button is visible only when Refresh found an ad manager, which the unguarded
        // call below relies on. Swapping to passive right after the call allows one video per
        // Refresh.
        if(buttonRewardActive.activeSelf)
        {
            AdmobManager.instance.ShowVideoRewarded();
            buttonRewardActive.SetActive(false);
            buttonRewardPassive.SetActive(true);
        }
    }
}
