/*
 * A trigger wall: when a "Player"-tagged object enters, it shows overseazr for three seconds,
 * halves GameplayManager's time and has it recheck the timer.
 */
using UnityEngine;
using System.Collections;

public class RightColliederScript1 : MonoBehaviour {

	public GameObject overseazr;
	// Use this for initialization
	void Start () {
	  
	}
	
	// Update is called once per frame
	void Update () {


    
	}
  
	void OnTriggerEnter (Collider coll)
	{

		// This log runs for every object that enters, not only the player.
		Debug.Log ("ohhhhhhhhhhhhhhhhhhhh YOU  THE WALL");
		
			
		
				if (coll.gameObject.tag.Contains ("Player")) {

						overseazr.SetActive (true);
						// The string must match the coroutine name below.
						StartCoroutine ("hide");
						GameplayManager.Instance.time -= GameplayManager.Instance.time * 50 / 100;
						GameplayManager.Instance.TimerCkeck ();
						
				}
		}

		    

	IEnumerator hide ()
	{  

			
		yield return new WaitForSeconds (3.0f);
			
				
		overseazr.SetActive (false);

	}
}
