/*
 * At Awake, creates two copies of one circle prefab at the left and right anchor objects and makes
 * each a child of its anchor. The prefab is chosen by the saved difficulty: level 1 uses
 * Circles[0], level 2 Circles[1], and levels 3 and 4 both use Circles[2]. Any other level logs a
 * message and uses Circles[0]. The inspector must supply a circle array of at least two slots and
 * a Circles array of at least three prefabs. Both anchors must be set before Awake, which reads
 * their positions.
 */
using UnityEngine;

public class CircleCreator : MonoBehaviour
{
    public int diffLevel = 2;

    public GameObject[] Circles;
    public GameObject LeftCirclePlace;
    public GameObject RightCirclePlace;
    public Vector3 LeftCirclePosition;
    public Vector3 RightCirclePosition;

    public GameObject[] circle;

    void Awake()
    {
        diffLevel = PlayerPrefs.GetInt("DifficultyLevel");

        // Only the anchors' x and y are copied, and z is forced to 0.
        LeftCirclePosition = new Vector3(LeftCirclePlace.transform.position.x, LeftCirclePlace.transform.position.y, 0.0f);
        RightCirclePosition = new Vector3(RightCirclePlace.transform.position.x, RightCirclePlace.transform.position.y, 0.0f);
        if (diffLevel == 1)
        {
            circle[0] = Instantiate(Circles[0], LeftCirclePosition, Quaternion.identity);
            circle[1] = Instantiate(Circles[0], RightCirclePosition, Quaternion.identity);
            // Assigning transform.parent keeps the world position, so the circle stays where it
            // was created and then follows its anchor.
            circle[0].transform.parent = LeftCirclePlace.transform;
            circle[1].transform.parent = RightCirclePlace.transform;
      }
        else if (diffLevel == 2)
        {
            circle[0] = Instantiate(Circles[1], LeftCirclePosition, Quaternion.identity);
            circle[1] = Instantiate(Circles[1], RightCirclePosition, Quaternion.identity);
            circle[0].transform.parent = LeftCirclePlace.transform;
            circle[1].transform.parent = RightCirclePlace.transform;
        }
        else if (diffLevel == 3)
        {
            circle[0] = Instantiate(Circles[2], LeftCirclePosition, Quaternion.identity);
            circle[1] = Instantiate(Circles[2], RightCirclePosition, Quaternion.identity);
            circle[0].transform.parent = LeftCirclePlace.transform;
            circle[1].transform.parent = RightCirclePlace.transform;
        }
        else if (diffLevel == 4)
        {
            // Level 4 reuses the level-3 prefab.
            circle[0] = Instantiate(Circles[2], LeftCirclePosition, Quaternion.identity);
            circle[1] = Instantiate(Circles[2], RightCirclePosition, Quaternion.identity);
            circle[0].transform.parent = LeftCirclePlace.transform;
            circle[1].transform.parent = RightCirclePlace.transform;
        }
        else
        {
            Debug.Log("!!! Difficulty Level is out of domain. Diff is set to 1");
            circle[0] = Instantiate(Circles[0], LeftCirclePosition, Quaternion.identity);
            circle[1] = Instantiate(Circles[0], RightCirclePosition, Quaternion.identity);
            circle[0].transform.parent = LeftCirclePlace.transform;
            circle[1].transform.parent = RightCirclePlace.transform;
        }
    }
}
