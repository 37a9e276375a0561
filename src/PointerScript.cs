using UnityEngine;

/// <summary>
/// The arrow that shows the way to its target once the mud is on the truck.
/// </summary>
public class PointerScript : MonoBehaviour
{
    public Transform target;

    // Turns the arrow about y so that its forward faces the target.
    public void ChangeDirection()
    {
        Vector3 way = target.position - transform.position;
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, Mathf.Atan2(way.x, way.z) * Mathf.Rad2Deg, transform.localEulerAngles.z);
    }
}
