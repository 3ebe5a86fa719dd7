/*
 * When the player enters this trigger, the child named AiCar begins its Bezier movement and has
 * its audio source switched on.
 */
using UnityEngine;

public class PlaneController : MonoBehaviour {

    GameObject plane;

    // Use this for initialization
    void Start () {
        // The child is looked up once here, so it must already exist when Start runs.
        plane = transform.Find("AiCar").gameObject;
    }
	
    void OnTriggerEnter(Collider other) {

        if (other.gameObject.tag == "Player") {
            
            if (plane != null)
            {
                // The started flag tells the BezierController to begin moving.
                plane.GetComponent<BezierController>().started = true;

            }
            if (plane.GetComponent<AudioSource>() != null)
            {

                plane.GetComponent<AudioSource>().enabled = true;
            }
          
        }


    }

}
