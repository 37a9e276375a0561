/*
 * Moves the object to x and z at three times its local scale, ping-ponging linearly every half
 * second.
 */
using UnityEngine;

public class ItweenScaling : MonoBehaviour
{
	void Start ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("x", transform.localScale.x * 3, "z", transform.localScale.z * 3, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong, "time", 0.5f));
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
