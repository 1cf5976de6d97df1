/*
 * Spawns one ball every two seconds at this object's position and plays a spawn sound. The ball's
 * colour is picked at random from a set that depends on the saved difficulty level. The sound
 * comes from the object named "_GameManager" and plays only when the saved sound setting is 1.
 */
using UnityEngine;

public class BallCreator : MonoBehaviour
{

    public int difficulty = 1;
    public bool soundOnOff = true;

    public GameObject[] AllBalls;
    public GameObject[] createdBall;

    public int indexBall;

    public GameObject gameManager;

    void Start()
    {
        // Overwrites the inspector value with the saved level. A missing key reads as 0, which
        // falls into the final else branch (blue or red only).
        difficulty = PlayerPrefs.GetInt("DifficultyLevel");
        // First spawn comes after 2 s, then one every 2 s. The method is invoked by its name
        // string, so renaming CreateTheBalls stops spawning.
        InvokeRepeating("CreateTheBalls", 2f, 2f);
    }

    public void ControlLog()
    {
    }

    public void CreateTheBalls()
    {
        if (difficulty == 1)
        {
            // The integer Random.Range excludes its upper bound, so this yields 0 or 1. Likewise,
            // (0, 3) gives 0 to 2 and (0, 4) gives 0 to 3.
            int randomBall = Random.Range(0, 2);
            if (randomBall == 0)
            { BlueBall(); }
            if (randomBall == 1)
            { RedBall(); }
        }
        else if (difficulty == 2)
        {
            int randomBall = Random.Range(0, 3);
            if (randomBall == 0)
            { GreenBall(); }
            if (randomBall == 1)
            { RedBall(); }
            if (randomBall == 2)
            { YellowBall(); }
        }
        else if (difficulty == 3)
        {
            int randomBall = Random.Range(0, 4);

            if (randomBall == 0)
            { GreenBall(); }
            if (randomBall == 1)
            { RedBall(); }
            if (randomBall == 2)
            { YellowBall(); }
            if (randomBall == 3)
            { BlueBall(); }
        }

        else if (difficulty == 4)
        {
            int randomBall = Random.Range(0, 4);
            if (randomBall == 0)
            { GreenBall(); }
            if (randomBall == 1)
            { RedBall(); }
            if (randomBall == 2)
            { YellowBall(); }
            if (randomBall == 3)
            { BlueBall(); }
        }
        else
        {
            int randomBall = Random.Range(0, 2);
            switch (randomBall)
            {
                case 0:
                    BlueBall();
                    break;
                case 1:
                    RedBall();
                    break;

            }
        }

        // The manager is looked up by name on every spawn, replacing whatever the field held.
        gameManager = GameObject.Find("_GameManager");

        // Index 0 of the manager's clip array is the spawn sound.
        AudioClip createBallSound = gameManager.GetComponent<GameManager>().audioClip[0];

        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
            gameManager.GetComponent<AudioSource>().PlayOneShot(createBallSound);


    }

    public void RedBall()
    {
        // AllBalls is indexed by colour: 0 blue, 1 green, 2 red, 3 yellow. All four methods need
        // at least four entries.
        Instantiate(AllBalls[2], new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
    }
    public void GreenBall()
    {
        Instantiate(AllBalls[1], new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
    }
    public void BlueBall()
    {
        Instantiate(AllBalls[0], new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
    }
    public void YellowBall()
    {
        Instantiate(AllBalls[3], new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
    }
}
