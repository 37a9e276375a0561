/*
 * Rotates the dipper about its local x axis at 15 degrees per second from the stick values y and x
 * in PlayerPrefs. Positive y with x near zero turns it toward a stop at 291 degrees, and negative
 * y turns it toward a stop at 29. The excavator sound turns on while it moves and off when all
 * stick axes are zero.
 */
using UnityEngine;

public class dipperRotation : MonoBehaviour
{
    public GameObject ExcavatorSound;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetFloat("y") > 0 && PlayerPrefs.GetFloat("x") > -0.5 && PlayerPrefs.GetFloat("x") < 0.5)
        {
            // The allowed arc wraps through 0: the dipper turns only while below 30 or above 290.
            // Snapping to 291 keeps it just inside that arc.
            if (transform.localEulerAngles.x < 30 || transform.localEulerAngles.x > 290)
            {
                transform.Rotate(new Vector3(-15f * Time.deltaTime, 0, 0));
                ExcavatorSound.SetActive(true);
            }
            if (transform.localEulerAngles.x >= 287)
            {
                if (transform.localEulerAngles.x <= 293)
                {
                    transform.localEulerAngles = new Vector3(291, 0, 0);
                }
            }
        }

        if (PlayerPrefs.GetFloat("y") == 0 && PlayerPrefs.GetFloat("x") == 0 && PlayerPrefs.GetFloat("y1") == 0 && PlayerPrefs.GetFloat("x1") == 0)
        {
            ExcavatorSound.SetActive(false);
        }

        if (PlayerPrefs.GetFloat("y") < 0 && PlayerPrefs.GetFloat("x") > -0.5 && PlayerPrefs.GetFloat("x") < 0.5)
        {
            if (transform.localEulerAngles.x < 30 || transform.localEulerAngles.x > 290)
            {
                transform.Rotate(new Vector3(15f * Time.deltaTime, 0, 0));
                ExcavatorSound.SetActive(true);
            }
            // This window catches an overshoot past 30. For example, 29.8 plus a 0.5 step lands at
            // 30.3, which then snaps to 29.
            if (transform.localEulerAngles.x >= 30)
            {
                if (transform.localEulerAngles.x <= 33)
                {
                    transform.localEulerAngles = new Vector3(29, 0, 0);
                }
            }
        }
    }
}
