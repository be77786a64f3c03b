/*
 * Loops this object through waypointB1 at 7 units per second, starting over waypoint nextB1 with
 * its own height kept.
 */
using UnityEngine;

public class WayPointsB1Scripts : MonoBehaviour {

    public GameObject[] waypointB1;
    public GameObject Boat1;

    public int nextB1;
    private float tSpeed = 7.0f;
    private float rSpeed = 2.0f;

	// Use this for initialization
	void Start () {
        transform.position = new Vector3(waypointB1[nextB1].transform.position.x,
                                        transform.position.y, waypointB1[nextB1].transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {

        if (nextB1 < waypointB1.Length)
        {
			// Each frame moves along the current facing first and then turns to the target, so the
			// step uses last frame's heading.
			transform.Translate(Vector3.forward * Time.deltaTime * tSpeed);
			transform.LookAt( waypointB1[nextB1].transform);
            if (Vector3.Distance(waypointB1[nextB1].transform.position, transform.position) < 1.0f)
            {
                // After the last waypoint the index wraps back to 0.
                if (nextB1 < waypointB1.Length - 1) { nextB1++; }
                else { nextB1 = 0; }

            }
        }
	
	}
}
