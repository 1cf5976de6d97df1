/*
 * Holds the score, score limits, speed table and sounds that the ball scripts read, and drives the
 * on-screen text. Awake resets the saved running score and labels and colours the difficulty. Each
 * frame it handles Escape, shows the current score and shows the larger of the saved best and
 * current score. Once flagged, it also moves the game-over panel to the origin. ScoreUpdate
 * mirrors every point to PlayerPrefs "initialScore", which BallMovement halves at game over.
 * CountInterstitial raises the counter InterstitialAdMob watches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip[] audioClip;
    public Text text_difficulty;
    public Text text_highScore;
    public Text text_newScore;
    

    /// <summary>
    /// BallMovement compares these limits against half the score, so limit 5 is reached at score
    /// 10.
    /// </summary>
    public int scoreLimitOne = 5;
    public int scoreLimitTwo = 10;
    public int scoreLimitThree = 15;
    public int scoreLimitFour = 20;
    public int scoreLimitFive = 25;

    public int diffLevel;

    public int score;

    /// <summary>
    /// Index 0 is the base fall speed and indexes 1 to 5 are the tier speeds. Six entries are
    /// needed.
    /// </summary>
    public float[] ballSpeed;

    public bool isGameOver;
    public GameObject gameOverObject;

    public int bestScore;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // Clears the running score so a new game does not inherit the last one.
        PlayerPrefs.SetInt("initialScore", 0);
        diffLevel = PlayerPrefs.GetInt("DifficultyLevel");
        if(PlayerPrefs.GetInt("DifficultyLevel") == 1)
        {
            text_difficulty.text = "SiMPLE";
            text_difficulty.color = new Color32(115, 150, 255, 255);
        }
        else if (PlayerPrefs.GetInt("DifficultyLevel") == 2)
        {
            text_difficulty.text = "MEDiUM";
            text_difficulty.color = new Color32(0, 217, 163, 255);
        }
        else if (PlayerPrefs.GetInt("DifficultyLevel") == 3)
        {
            text_difficulty.text = "HARD";
            text_difficulty.color = new Color32(255, 147, 38, 255);
        }
        else if (PlayerPrefs.GetInt("DifficultyLevel") == 4)
        {
            text_difficulty.text = "BRUTAL";
            text_difficulty.color = new Color32(255, 38, 38, 255);
        }
        else
        {
            text_difficulty.text = "SiMPLE";
            text_difficulty.color = new Color32(115, 150, 255, 255);
        }
    }

    // Update is called once per frame
    void Update()
    {
		// Wraps the ad counter back to 0 once it passes 4. InterstitialAdMob shows an ad at
		// exactly 4.
		if(PlayerPrefs.GetInt("interstitial") > 4)
        {
            PlayerPrefs.SetInt("interstitial", 0);
        }	
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Restores time, which game over sets to 0, before leaving for the menu.
            Time.timeScale = 1.0f;
            SceneManager.LoadScene("Menu");
        }
        text_newScore.text = "" + score;

        // Shows the higher of the stored best and the current score. Levels outside 1 to 4 leave
        // the text as it was.
        if (PlayerPrefs.GetInt("DifficultyLevel") == 1)
        {
            if (PlayerPrefs.GetInt("_PreviousScore_Simple") > score)
            {
                text_highScore.text = "" + PlayerPrefs.GetInt("_PreviousScore_Simple");
            }
            else
            {
                text_highScore.text = "" + score;
            }
            
        }
        else if (PlayerPrefs.GetInt("DifficultyLevel") == 2)
        {
            if (PlayerPrefs.GetInt("_PreviousScore_Medium") > score)
            {
                text_highScore.text = "" + PlayerPrefs.GetInt("_PreviousScore_Medium");
            }
            else
            {
                text_highScore.text = "" + score;
            }
        }
        else if (PlayerPrefs.GetInt("DifficultyLevel") == 3)
        {
            if (PlayerPrefs.GetInt("_PreviousScore_Hard") > score)
            {
                text_highScore.text = "" + PlayerPrefs.GetInt("_PreviousScore_Hard");
            }
            else
            {
                text_highScore.text = "" + score;
            }
        }
        else if (PlayerPrefs.GetInt("DifficultyLevel") == 4)
        {
            if (PlayerPrefs.GetInt("_PreviousScore_Brutal") > score)
            {
                text_highScore.text = "" + PlayerPrefs.GetInt("_PreviousScore_Brutal");
            }
            else
            {
                text_highScore.text = "" + score;
            }
        }
        if (isGameOver)
        {
            // Brings the game-over panel to the world origin on every frame after the flag is set.
            gameOverObject.GetComponent<RectTransform>().position = new Vector3(0f, 0f, 0f);
        }
    }
    public void ScoreUpdate()
    {
        score += 1;
        // Keeps PlayerPrefs in step with the live score.
        PlayerPrefs.SetInt("initialScore", score);

    }

    public void RePlay()
    {
        Time.timeScale = 1f;
        // Level 4 has its own scene; every other level restarts "GameSimple".
        if (PlayerPrefs.GetInt("DifficultyLevel") == 4)
        {
            SceneManager.LoadScene("GameBrutal");
        }
        else
        {
            SceneManager.LoadScene("GameSimple");
        }
    }

    public void CountInterstitial()
    {
            // Adds one to the counter, starting from 0 when the key is missing.
            PlayerPrefs.SetInt("interstitial", PlayerPrefs.GetInt("interstitial")+1);
	
    }
}
