/*
 * Starts this object on target[nextP] and advances nextP whenever it is within 1 unit of that
 * target, stopping at the last one; it turns toward the target only once playerStart is true.
 */
using UnityEngine;

public class arrowloakAt : MonoBehaviour {

 


	public Transform[] target;
	public GameObject arrow;

	public  int nextP; 
 public static  bool playerStart;
	// Use this for initialization
	void Start ()
	{
		 // playerStart is static, shared by every instance, and each Start clears it.
		 playerStart =false;

		transform.position=new Vector3(target[nextP].transform.position.x,target[nextP].transform.position.y,target[nextP].transform.position.z);
	}

	
	// Update is called once per frame
	void Update () {



		if(nextP<target.Length){
			Debug.Log("Before;;;;;;;;;;;;"+target[nextP].gameObject.name);
           if (playerStart)
           {
				transform.LookAt (target [nextP].transform);
           }

			if((Vector3.Distance(target[nextP].transform.position,transform.position)<1.0f)&&(nextP<target.Length-1)){

				nextP++;
				Debug.Log("After"+target[nextP].gameObject.name);
			}
		}
	
	

}



}
