/*
 * Moves one falling ball and decides whether it scores or ends the game. Each physics step sets a
 * downward velocity taken from the game manager's ballSpeed table, chosen by the halved score
 * against the manager's five limits, plus a per-difficulty offset. Leaving a trigger with its own
 * tag scores a point and destroys the ball. Entering a trigger with any other tag ends the game:
 * it plays a sound, may write a best score to a file, destroys all balls and circles and freezes
 * time. State is shared through PlayerPrefs keys and the object named "_GameManager".
 */
using UnityEngine;

public class BallMovement : MonoBehaviour
{
    public bool soundOnOff = true;

    public float speed;

    public int scoreCount;

    public int limitOne;
    public int limitTwo;
    public int limitThree;
    public int limitFour;
    public int limitFive;

    public float adjustmentCo;

    public Vector3 CircleOrbit;

    public GameObject gameManager;

    public int initialSpeed;

    public int difficultyLevel;

    public string dataBaseName;

    public int _PreviousScore_Simple;
    public int _PreviousScore_Medium;
    public int _PreviousScore_Hard;
    public int _PreviousScore_Brutal;

    public int _PreviousScore;

    private void Awake()
    {
        // Best scores per level come from PlayerPrefs, and missing keys read as 0.
        _PreviousScore_Simple = PlayerPrefs.GetInt("_PreviousScore_Simple");
        _PreviousScore_Medium = PlayerPrefs.GetInt("_PreviousScore_Medium");
        _PreviousScore_Hard = PlayerPrefs.GetInt("_PreviousScore_Hard");
        _PreviousScore_Brutal = PlayerPrefs.GetInt("_PreviousScore_Brutal");

        gameManager = GameObject.Find("_GameManager");

        difficultyLevel = PlayerPrefs.GetInt("DifficultyLevel");

        // The speed set in these branches is replaced by ballSpeed[0] on the first FixedUpdate.
        // What lasts is dataBaseName, the file name ScoreSave writes under persistentDataPath, and
        // _PreviousScore, the bar a new score must beat.
        if (difficultyLevel == 1)
        {
            speed = 3.25f;
            dataBaseName = "ERisAnnVgX";
            _PreviousScore = _PreviousScore_Simple;
        }
        else if (difficultyLevel == 2)
        {
            speed = 3.25f;
            dataBaseName = "PnigEE7ZTV";
            _PreviousScore = _PreviousScore_Medium;
        }
        else if (difficultyLevel == 3)
        {
            speed = 3.25f;
            dataBaseName = "qDzYBTolkr";
            _PreviousScore = _PreviousScore_Hard;
        }
        else if (difficultyLevel == 4)
        {
            speed = 3.25f;
            dataBaseName = "RNNmQrEOGb";
            _PreviousScore = _PreviousScore_Brutal;
        }
        else
        {
            // Out-of-range levels reuse the level-1 file name and best score.
            speed = 3.25f;
            dataBaseName = "ERisAnnVgX";
            _PreviousScore = _PreviousScore_Simple;


        }


        // The offset is +0.1 at level 1, -0.15 at level 2 and 0 otherwise. It is added only to the
        // tier speeds from limitOne up, never to ballSpeed[0].
        if (difficultyLevel == 1)
            adjustmentCo = 0.1f;
        else if (difficultyLevel == 2)
            adjustmentCo = -0.15f;
        else
            adjustmentCo = 0.0f;


    }

    private void FixedUpdate()
    {

        float reverse = 1;

        // At level 4 only, while x is strictly between -1.3 and -1.1, the velocity sign flips for
        // that step, so the ball moves upward.
        if (PlayerPrefs.GetInt("DifficultyLevel") == 4 && gameObject.transform.position.x < -1.1 && gameObject.transform.position.x > -1.3)
        {
            reverse = -1;
        }


        speed = gameManager.GetComponent<GameManager>().ballSpeed[0];

        // Integer halving, so score 11 gives 5. With limits 5 and 10, that picks the first tier:
        // speed = adjustmentCo + ballSpeed[1].
        scoreCount = gameManager.GetComponent<GameManager>().score / 2;

        limitOne = gameManager.GetComponent<GameManager>().scoreLimitOne;
        limitTwo = gameManager.GetComponent<GameManager>().scoreLimitTwo;
        limitThree = gameManager.GetComponent<GameManager>().scoreLimitThree;
        limitFour = gameManager.GetComponent<GameManager>().scoreLimitFour;
        limitFive = gameManager.GetComponent<GameManager>().scoreLimitFive;

        Debug.Log("Score : " + speed);

        // The tiers are half-open and contiguous, so at most one branch fires. Below limitOne the
        // speed stays ballSpeed[0]. The table needs at least six entries.
        if (scoreCount >= limitOne && scoreCount < limitTwo)
        {
            speed = adjustmentCo + gameManager.GetComponent<GameManager>().ballSpeed[1];

            Debug.Log("Score : " + scoreCount + ", adj : " + adjustmentCo + ", ballSpeed " + gameManager.GetComponent<GameManager>().ballSpeed[1] + ", Speed : " + speed);
        }
        if (scoreCount >= limitTwo && scoreCount < limitThree)
        {
            speed = adjustmentCo + gameManager.GetComponent<GameManager>().ballSpeed[2];
            Debug.Log("Score : " + scoreCount + ", adj : " + adjustmentCo + ", ballSpeed " + gameManager.GetComponent<GameManager>().ballSpeed[2] + ", Speed : " + speed);

        }

        if (scoreCount >= limitThree && scoreCount < limitFour)
        {
            speed = adjustmentCo + gameManager.GetComponent<GameManager>().ballSpeed[3];

            Debug.Log("Score : " + scoreCount + ", adj : " + adjustmentCo + ", ballSpeed " + gameManager.GetComponent<GameManager>().ballSpeed[3] + ", Speed : " + speed);

        }

        if (scoreCount >= limitFour && scoreCount < limitFive)
        {
            speed = adjustmentCo + gameManager.GetComponent<GameManager>().ballSpeed[4];

            Debug.Log("Score : " + scoreCount + ", adj : " + adjustmentCo + ", ballSpeed " + gameManager.GetComponent<GameManager>().ballSpeed[4] + ", Speed : " + speed);

        }
        if (scoreCount >= limitFive)
        {
            speed = adjustmentCo + gameManager.GetComponent<GameManager>().ballSpeed[5];

            Debug.Log("Score : " + scoreCount + "Speed : " + speed);

        }

        // A negative y moves the ball downward. With reverse -1 it moves upward instead.
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, (-speed) * reverse);

    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Entering any trigger whose tag differs from this ball's ends the game.
        if (coll.transform.tag != gameObject.tag)
        {
            GameOver();
        }
    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        // Only leaving a trigger with the matching tag counts as a catch.
        if (coll.transform.tag == gameObject.tag)
        {
            gameManager.GetComponent<GameManager>().ScoreUpdate();
            Destroy(gameObject);
        }

    }

    void GameOver()
    {
        // Index 1 of the manager's clip array is the game-over sound.
        AudioClip gameOverSound = gameManager.GetComponent<GameManager>().audioClip[1];

        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
            gameManager.GetComponent<AudioSource>().PlayOneShot(gameOverSound);

        // The score is saved before the objects are removed. KillAllObj also destroys this ball,
        // but Unity defers Destroy to the end of the frame, so the rest of this method still runs.
        ScoreSave();
        KillAllObj();
        // Freezes scaled time. RePlay and the Escape handler in GameManager set it back to 1.
        Time.timeScale = 0.0f;
        // The shown score becomes half the saved running score; for example, initialScore 12 shows
        // as 6.
        gameManager.GetComponent<GameManager>().score = PlayerPrefs.GetInt("initialScore") / 2;
        gameManager.GetComponent<GameManager>().isGameOver = true;

    }

    void ScoreSave()
    {

        // The same halving is applied here. The file is written only when this result beats the
        // stored best for the level. StreamWriter overwrites the file with one line of the
        // integer.
        int score = PlayerPrefs.GetInt("initialScore") / 2;

        if (score > _PreviousScore)
        {
            System.IO.StreamWriter scoreSaveWriter = new System.IO.StreamWriter(System.IO.Path.Combine(Application.persistentDataPath, dataBaseName));
            scoreSaveWriter.WriteLine(score.ToString());
            scoreSaveWriter.Close();
        }

    }
    void KillAllObj()
    {

        // Clears every ball by its colour tag and every circle by its circle tag.
        foreach (GameObject blueBall in GameObject.FindGameObjectsWithTag("blue"))
        {
            Destroy(blueBall);
        }
        foreach (GameObject greenBall in GameObject.FindGameObjectsWithTag("green"))
        {
            Destroy(greenBall);
        }
        foreach (GameObject redBall in GameObject.FindGameObjectsWithTag("red"))
        {
            Destroy(redBall);
        }
        foreach (GameObject yellowBall in GameObject.FindGameObjectsWithTag("yellow"))
        {
            Destroy(yellowBall);
        }

        foreach (GameObject twoCircle in GameObject.FindGameObjectsWithTag("2Circle"))
        {
            Destroy(twoCircle);
        }
        foreach (GameObject threeCircle in GameObject.FindGameObjectsWithTag("3Circle"))
        {
            Destroy(threeCircle);
        }
        foreach (GameObject fourCircle in GameObject.FindGameObjectsWithTag("4Circle"))
        {
            Destroy(fourCircle);
        }
    }
}
