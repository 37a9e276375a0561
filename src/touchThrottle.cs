/*
 * Turns a vertical HUD slider into a throttle value. Dragging the button moves it in world y, the
 * height is clamped to 30.7061 to 34.7061, and each one-unit band maps to a throttle of 15 or 0,
 * 30, 45 or 60 stored in PlayerPrefs. A touch that begins on the button also sets horn to 1, and
 * only Start sets horn back to 0.
 */
using UnityEngine;

public class touchThrottle : MonoBehaviour
{
    public Camera hudCamera;
    private RaycastHit hit;
    private Ray myRay;
    public Touch touch;
    private int myTouchIndex;
    public Transform throttle_button;
    public AudioClip adio;

    // Use this for initialization
    void Start()
    {
        // Because PlayerPrefs values persist, both are cleared at start so earlier values are not
        // read.
        PlayerPrefs.SetInt("horn", 0);
        PlayerPrefs.SetFloat("throttle", 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Clamping comes first, so the band checks below always land in one case.
        if (transform.position.y <= 30.7061f)
        {
            transform.position = new Vector3(transform.position.x, 30.7061f, transform.position.z);
        }
        if (transform.position.y >= 34.7061f)
        {
            transform.position = new Vector3(transform.position.x, 34.7061f, transform.position.z);
        }
        // In the lowest band, the throttle is 15 only when onrunway is 0; otherwise it is 0. For
        // example, y 32.2 falls in the 31.7061 to 32.7061 band and gives 30.
        if ((transform.position.y <= 31.7061f) && (transform.position.y >= 30.7061f))
        {
            if (PlayerPrefs.GetInt("onrunway") == 0)
            {
                PlayerPrefs.SetFloat("throttle", 15);
            }
            else
            {
                PlayerPrefs.SetFloat("throttle", 0);
            }

        }
        else if ((transform.position.y < 32.7061f) && (transform.position.y >= 31.7061f))
        {
            PlayerPrefs.SetFloat("throttle", 30);
        }
        else if ((transform.position.y < 33.7061f) && (transform.position.y >= 32.7061f))
        {
            PlayerPrefs.SetFloat("throttle", 45);
        }
        else if ((transform.position.y <= 34.7061f) && (transform.position.y >= 33.7061f))
        {
            PlayerPrefs.SetFloat("throttle", 60);
        }

        // Each touch is raycast from the HUD camera, and only a hit on this object acts.
        for (int i = 0; i < Input.touchCount; i++)
        {
            touch = Input.GetTouch(i);
            myRay = hudCamera.ScreenPointToRay(touch.position);
            if (Physics.Raycast(myRay, out hit))
            {
                if (touch.phase == TouchPhase.Began)
                {
                    myTouchIndex = i;

                    if (hit.collider.gameObject == this.gameObject)
                    {
                        PlayerPrefs.SetInt("horn", 1);
                    }
                }
                if (touch.phase == TouchPhase.Moved)
                {
                    myTouchIndex = i;
                    if (hit.collider.gameObject == this.gameObject)
                    {
                        Vector2 finger = Input.GetTouch(i).deltaPosition;
                        // These bounds let a drag start as low as 29.7061. Any move past the range
                        // is clamped at the start of the next Update.
                        if (transform.position.y <= 34.7061f)
                        {
                            if (transform.position.y >= 29.7061f)
                            {
                                // Translate moves in local space by the finger's pixel delta times
                                // 0.1. For example, a 20-pixel upward drag moves the button 2
                                // units.
                                transform.Translate(0, finger.y * 0.1f, 0);
                            }
                        }
                    }
                }
            }
        }
    }
}
