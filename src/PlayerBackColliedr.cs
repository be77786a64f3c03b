using UnityEngine;

public class PlayerBackColliedr : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
      void OnCollisionEnter(Collision coll)
    {
        // The tag uses Contains, so any tag containing "Player" counts.
        if (coll.gameObject.tag.Contains("Player")) {
            Debug.Log("Player Collied with Back Collider");
        }
    }
}
