/*
 * When a trigger tagged MudLarge enters, it shows the dust and mud objects and stores MudActive as
 * 1 in PlayerPrefs, then hides only the dust four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MudCollider : MonoBehaviour {


       public GameObject DustParticles;
       public GameObject MudImage;
       // Use this for initialization
       void Start () {

       }
       // Update is called once per frame
       void Update () {

       }
       void OnTriggerEnter(Collider other)
 {

        if (other.gameObject.tag == "MudLarge")
        {
        Debug.Log("Bucket");
        DustParticles.SetActive(true);
        MudImage.SetActive(true);
        // MyBucketRotation reads MudActive 1 as the sign that the bucket holds mud that can be
        // tipped out.
        PlayerPrefs.SetInt("MudActive", 1);
        StartCoroutine("Delay");
     }
       }
       IEnumerator Delay()
    {

        yield return new WaitForSeconds(4f);
        DustParticles.SetActive(false);

        StopCoroutine("Delay");
    }
    
}
