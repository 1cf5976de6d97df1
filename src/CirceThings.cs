/*
 * Rotates this circle about Z by one segment's angle, chosen by tag: 180° for 2Circle, 120° for
 * 3Circle, 90° for 4Circle. Other tags do nothing.
 */
using UnityEngine;

public class CirceThings : MonoBehaviour
{

    public void TurnAround()
    {
        if (gameObject.tag == "2Circle")
            gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 180));

        if (gameObject.tag == "3Circle")
            gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 120));

        if (gameObject.tag == "4Circle")
            gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 90));

    }


}
