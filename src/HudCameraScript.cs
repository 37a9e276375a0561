using UnityEngine;

/// <summary>
/// On the "Hud Camera": shows the objective bar and hands the drive to the truck once the mud is
/// dumped.
/// </summary>
public class HudCameraScript : MonoBehaviour
{
    public GameObject objectiveBar;

    public void showObjectiveBar()
    {
        objectiveBar.SetActive(true);
    }

    // MyBucketRotation sets VehicleSwitch to 1 just before this call; Vehicle 2 makes touchrace
    // drive Vehicle2, the truck.
    public void VehicleSwitch()
    {
        if (PlayerPrefs.GetInt("VehicleSwitch") == 1)
        {
            PlayerPrefs.SetInt("Vehicle", 2);
        }
    }
}
