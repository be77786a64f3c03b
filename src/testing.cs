using UnityEngine;

public class testing : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	   void OnCollisionEnter(Collision col)
	{
		// The tag must match exactly. On "goli" this object destroys itself.
		if (col.gameObject.tag == "goli")
		{

			Debug.Log("goli vaj rai aae :P");
			Destroy(gameObject);
		}

	}
	// Update is called once per frame
	void Update () {
	
	}
}
