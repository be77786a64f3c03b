/*
 * Sends this object in a loop through the BB2 waypoints at 7 units per second, starting over
 * waypoint nextB2 at its own height.
 */
using UnityEngine;

public class WayPointBB2 : MonoBehaviour {

	public GameObject[] BB2;
	public GameObject   B2;

	public   int nextB2;
	private float tSpeed = 7.0f;

	// Use this for initialization
	void Start () {
		transform.position = new Vector3 (BB2 [nextB2].transform.position.x, transform.position.y, BB2 [nextB2].transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (nextB2 < BB2.Length) {
			transform.Translate (Vector3.forward * Time.deltaTime * tSpeed);
			transform.LookAt (BB2 [nextB2].transform);
			// Within 1 unit it aims at the next waypoint; with 4 waypoints, index 3 wraps to 0.
			if (Vector3.Distance (BB2 [nextB2].transform.position, transform.position) < 1.0f) {
					if (nextB2  <BB2.Length - 1) {
						nextB2 ++;
					}
					else
					{
						nextB2 = 0;
					}
				}
		}
	}
}
