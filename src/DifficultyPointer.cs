/*
 * Each frame, plays the animation clip whose name is the saved difficulty as text, such as "3".
 * Levels outside 1 to 4 are treated as 1.
 */
using UnityEngine;

public class DifficultyPointer : MonoBehaviour
{

    public GameObject menuManagerObject;
    public int difficulty = 1;

    public Animation animate;

    // Update is called once per frame
    void Update()
    {

        difficulty = PlayerPrefs.GetInt("DifficultyLevel");

        if(difficulty <1 || difficulty>4)
        {
            difficulty = 1;
        }

        animate.Play(difficulty.ToString());

    }
}
