using UnityEngine;

/// <summary>
/// Drives its vehicle from the values that touchrace sets.
/// </summary>
public class DriveScript : MonoBehaviour
{
    public float steer;
    public float accelerator;
    public bool raceOn;
    public float engineStart;
    public float enginePower = 10;
    public float brake;

    // Update is called once per frame
    void Update()
    {
        // Steer is in degrees a second; enginePower is units a second at full pedal.
        if (raceOn && brake == 0)
        {
            transform.Rotate(0, steer * Time.deltaTime, 0);
            transform.Translate(0, 0, accelerator * enginePower * engineStart * Time.deltaTime);
        }
    }

    public void releaseBreak()
    {
        brake = 0;
    }
}
