/*
 * Keeps the score, a time bonus that counts down while the game runs at timeScale 1, and a high
 * score stored in PlayerPrefs under "highScore". ScoreToText adds the remaining bonus, shows the
 * score and saves it as the high score if it is higher.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCounter : MonoBehaviour
{
    public float score;
    public float highScore;
    public float timeScore; 
    public Text scoreText;
    public Text[] highScoreText;
    public bool ResetHighscor;

    void Start()
    {
        score = 0;
        // The bonus starts at 1000 and loses 1 per second of play at timeScale 1.
        timeScore = 1000;
        highScore = PlayerPrefs.GetFloat("highScore", 0);

        // Clears both the stored value and the one read above.
        if(ResetHighscor){
            ResetHighscore();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 1f)
        {
            TimeScore();
        }
    }

    public void AddScore(float score){
        this.score += score;

    }

    public void TimeScore(){
        timeScore -= Time.deltaTime;
    }

    public void SetNewHighScore(){

        if(score > highScore){
            highScore = score;
            PlayerPrefs.SetFloat("highScore", highScore);
        }
        
    }

    public void ScoreToText(){
        ScoreByTime();
        scoreText.text = score.ToString("0");
        SetNewHighScore();
    }

    public void HighScoreToText(){
        // Writes the first two texts, so highScoreText needs at least two entries.
        for(int i = 0; i<=1; i++){
           
            highScoreText[i].text = highScore.ToString("0");
        }
        
        
    }

    public void  ResetHighscore()
    {
        PlayerPrefs.SetFloat("highScore", 0);
        highScore = 0;

    }

    public void ScoreByTime(){
        
        

        if(timeScore > 0){
            // The bonus is a tenth of what remains: after 400 seconds 600 is left, adding 60
            // points. After 1000 seconds nothing is added.
            AddScore(timeScore * 0.1f);
        }
        
    }

   
}
