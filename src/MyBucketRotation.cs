/*
 * Rotates the bucket about its local x axis from the stick values x1 and y1 kept in PlayerPrefs.
 * Negative x1 tilts it toward a stop at 301 degrees, and positive x1 tilts it toward a stop at 69.
 * Reaching the 301 stop while MudActive is 1 tips the mud: the mud image hides and dust plays, and
 * Delay sets MudActive to 2 after two seconds. If Triggered is 1 and more than one mud contact was
 * counted, it also loads the truck, shows the arrow and end point, and switches vehicle through
 * the HUD. Trigger enters tagged MudDetection add to the count, and ManyMud turns a count above
 * one into Triggered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyBucketRotation : MonoBehaviour
{
    public GameObject ExcavatorSound;
    public GameObject MudImage;
    public GameObject dustParticles;
    public GameObject MudOnTruck;
    public GameObject EndPoint;


    public GameObject MyBucket;
    [HideInInspector]
    public GameObject hudCameraObj;
    [HideInInspector]
    public HudCameraScript hudScript;

    private int mudOnTruck;
    private bool check = false;
    public PointerScript pointerScript;
    public GameObject arrow;
    // Use this for initialization
    void Start()
    {
        mudOnTruck = 0;
        // This needs an active object named Hud Camera in the scene, because GetComponent on a
        // null Find result throws.
        hudCameraObj = GameObject.Find("Hud Camera");
        hudScript = (HudCameraScript)hudCameraObj.GetComponent("HudCameraScript");
    }

    // Update is called once per frame
    void Update()
    {
        ManyMud();

        // The y1 limits of -0.5 to 0.6 accept only a mostly sideways push. Negative x1 turns the
        // bucket toward 301.
        if (PlayerPrefs.GetFloat("x1") < 0 && PlayerPrefs.GetFloat("y1") >= -0.5 && PlayerPrefs.GetFloat("y1") <= 0.6)
        {

            // localEulerAngles.x runs from 0 to 360, so the allowed arc wraps through 0. It is
            // above 300 or below 70, and the bucket stops turning once it leaves that arc.
            if (transform.localEulerAngles.x < 70 || transform.localEulerAngles.x > 300)
            {
                transform.Rotate(-25f * Time.deltaTime, 0, 0);
                ExcavatorSound.SetActive(true);
            }
            if (transform.localEulerAngles.x >= 297)
            {
                if (transform.localEulerAngles.x <= 303)
                {

                    // Snapping to 301 keeps the angle just inside the arc. While the stick is
                    // held, the bucket turns a little and snaps back each frame, so this block
                    // runs every frame.
                    transform.localEulerAngles = new Vector3(301, 0, 0);
                    if (PlayerPrefs.GetInt("MudActive") == 1)
                    {
                        // Triggered comes from ManyMud, and mudOnTruck must also still be above
                        // one. Both are needed before the truck is loaded.
                        if (PlayerPrefs.GetInt("Triggered") == 1 && mudOnTruck > 1)
                        {
                            Debug.Log("IsMudPicked");
                            MudOnTruck.SetActive(true);
                            arrow.SetActive(true);
                            pointerScript.ChangeDirection();
                            hudScript.showObjectiveBar();
                            PlayerPrefs.SetInt("VehicleSwitch", 1);
                            hudScript.VehicleSwitch();
                            EndPoint.SetActive(true);
                            // Clearing the count means the next load needs fresh contacts.
                            // Triggered stays 1 in PlayerPrefs.
                            mudOnTruck = 0;

                        }
                        MudImage.SetActive(false);
                        Debug.Log("full out");
                        dustParticles.SetActive(true);
                        StartCoroutine("Delay");
                    }
                }

            }
        }

        // The engine sound stops only when all four stick axes are exactly zero.
        if (PlayerPrefs.GetFloat("y") == 0 && PlayerPrefs.GetFloat("x") == 0 && PlayerPrefs.GetFloat("y1") == 0 && PlayerPrefs.GetFloat("x1") == 0)
        {
            ExcavatorSound.SetActive(false);
        }

        if (PlayerPrefs.GetFloat("x1") > 0 && PlayerPrefs.GetFloat("y1") >= -0.5 && PlayerPrefs.GetFloat("y1") <= 0.6)
        {
            if (transform.localEulerAngles.x < 70 || transform.localEulerAngles.x > 300)
            {
                transform.Rotate(25f * Time.deltaTime, 0, 0);
                ExcavatorSound.SetActive(true);
            }


            // This window catches an overshoot past 70. For example, 69.5 plus one step of 1
            // reaches 70.5, which then snaps to 69.
            if (transform.localEulerAngles.x >= 70)
            {
                if (transform.localEulerAngles.x <= 73)
                {
                    transform.localEulerAngles = new Vector3(69, 0, 0);
                }
            }
        }

    }

    /// <summary>
    /// After two seconds it hides the dust and sets MudActive to 2. This stops the tipping block
    /// until MudCollider sets MudActive to 1 again.
    /// </summary>
    IEnumerator Delay()
    {

        yield return new WaitForSeconds(2f);
        dustParticles.SetActive(false);
        PlayerPrefs.SetInt("MudActive", 2);




        StopCoroutine("Delay");
    }

    /// <summary>
    /// check lets each contact count only once; OnTriggerExit clears it.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {


        if (other.gameObject.tag == "MudDetection" && check == false)
        {
            mudOnTruck++;

            check = true;
            Debug.Log(mudOnTruck);
        }
    }
    public void ManyMud()
    {
        // At two or more counted contacts, Triggered is set to 1, and nothing in this class sets
        // it back.
        if (mudOnTruck > 1)
        {
            PlayerPrefs.SetInt("Triggered", 1);
        }
    }
    void OnTriggerExit(Collider other)
    {
        // Any exit clears check, whatever the tag of the other collider.
        check = false;

        Debug.Log(check);
    }

}
