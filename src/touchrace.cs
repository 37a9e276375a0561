/*
 * Maps HUD touches to driving input on a DriveScript. Each frame it picks Vehicle1 or Vehicle2
 * from the PlayerPrefs value Vehicle and fetches that vehicle's DriveScript. A touch that begins
 * on a button sets steering to ±25, acceleration to ±1, raceOn or engineStart, and dims or swaps
 * that button's sprite. A touch ending anywhere resets every button and the selected vehicle's
 * input.
 */
using UnityEngine;

public class touchrace : MonoBehaviour
{
    public Camera Camra;
    private RaycastHit hit;
    private Ray myRay;
    public Touch touch;
    private int myTouchIndex;
    public GameObject raceTruck;
    public GameObject breakTruck;
    public GameObject raceButtonRight;
    public GameObject raceButtonLeft;
    public GameObject race;
    public GameObject breakButton;
    public GameObject Vehicle1;
    public GameObject Vehicle2;
    [HideInInspector]
    public GameObject Vehicle;


    [HideInInspector]
    public DriveScript driveScript;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Any other Vehicle value leaves the field as it was from earlier frames.
        if (PlayerPrefs.GetInt("Vehicle") == 1)
        {
            Vehicle = Vehicle1;
        }
        if (PlayerPrefs.GetInt("Vehicle") == 2)
        {
            Vehicle = Vehicle2;
        }

        // The script is fetched every frame, so a change to the Vehicle pref applies at once.
        driveScript = Vehicle.GetComponent<DriveScript>();

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                touch = Input.GetTouch(i);
                myRay = Camra.ScreenPointToRay(touch.position);
                // The Ended test lets a lift count even when the ray hits nothing. In that case
                // the Began branch is skipped, so the hit left over from an earlier raycast is not
                // read.
                if (Physics.Raycast(myRay, out hit) || touch.phase == TouchPhase.Ended)
                {
                    // Only the first frame of a touch presses a button. A finger that slides onto
                    // a button afterwards does nothing.
                    if (touch.phase == TouchPhase.Began)
                    {
                        if (hit.collider.gameObject == raceButtonRight.gameObject)
                        {
                            raceButtonRight.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                            driveScript.steer = 25;
                        }

                        if (hit.collider.gameObject == raceButtonLeft.gameObject)
                        {
                            raceButtonLeft.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                            driveScript.steer = -25;
                        }
                        if (hit.collider.gameObject == race.gameObject)
                        {
                            race.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                            // The race and break buttons write to Vehicle2 directly. So when
                            // Vehicle1 is selected, Vehicle2 accelerates while only Vehicle1's
                            // engineStart is set.
                            Vehicle2.GetComponent<DriveScript>().accelerator = 1;
                            Vehicle2.GetComponent<DriveScript>().raceOn = true;
                            driveScript.engineStart = 1;
                        }
                        if (hit.collider.gameObject == breakButton.gameObject)
                        {
                            breakButton.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                            Vehicle2.GetComponent<DriveScript>().accelerator = -1;
                            Vehicle2.GetComponent<DriveScript>().raceOn = true;
                            driveScript.engineStart = 1;
                        }
                        if (hit.collider.gameObject == raceTruck.gameObject)
                        {
                            // Resources.Load looks under a Resources folder. A missing path gives
                            // null here, which clears the sprite.
                            raceTruck.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/GamePlay/Race Right1", typeof(Sprite)) as Sprite;
                            driveScript.accelerator = 1;
                            driveScript.raceOn = true;
                        }
                        if (hit.collider.gameObject == breakTruck.gameObject)
                        {
                            breakTruck.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/GamePlay/Break1", typeof(Sprite)) as Sprite;

                            driveScript.accelerator = -1;
                            driveScript.raceOn = true;
                        }


                    }
                    // Ending any touch, over a button or not, resets every button and all driving input,
                    // so lifting one finger also releases the others.
                    if (touch.phase == TouchPhase.Ended)
                    {
                        raceButtonRight.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                        raceButtonLeft.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                        breakButton.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                        race.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                        breakTruck.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/GamePlay/Break", typeof(Sprite)) as Sprite;
                        raceTruck.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/GamePlay/Race Right", typeof(Sprite)) as Sprite;
                        driveScript.steer = 0;
                        driveScript.accelerator = 0;
                        driveScript.raceOn = false;
                        // These resets reach only the selected vehicle, so Vehicle2's accelerator
                        // and raceOn stay set unless it is the one selected.
                        driveScript.releaseBreak();
                    }

                }
            }
        }
    }
}
