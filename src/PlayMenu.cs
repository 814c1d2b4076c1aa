/*
 * Writes the current score as text into the play menu label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayMenu : MonoBehaviour
{
    public Text textScore;

    public void RefreshScore(int score)
    {
        textScore.text = "" + score;
    }
}
