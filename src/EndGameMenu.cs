using UnityEngine;

/// <summary>
/// Opens the win or lose panel at the end of a game, with the score and the end music.
/// </summary>
public class EndGameMenu : MonoBehaviour
{
    public GameObject winMenuUI;
    public GameObject loseMenuUI;
    public ScoreCounter scoreCounter;
    public SetAudioClip setAudioClip;

    public void WinGameMenu()
    {
        winMenuUI.SetActive(true);
        // Stopping time also stops TaskInput from calling this again.
        Time.timeScale = 0f;
        scoreCounter.ScoreToText();
        scoreCounter.HighScoreToText();
        setAudioClip.SetClip(3);
    }

    public void LoseGameMenu()
    {
        // Time scale stays at the 0.5 the death sequence set.
        loseMenuUI.SetActive(true);
        scoreCounter.HighScoreToText();
        setAudioClip.SetClip(4);
    }
}
