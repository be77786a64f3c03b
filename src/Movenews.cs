using UnityEngine;

public class Movenews : MonoBehaviour {

	private Animator anim;

	// Use this for initialization
	void Start ()
	{

		anim = GetComponent<Animator>();

	}
	
	// Update is called once per frame
	void Update ()
	{

		// This must match an Input Manager axis name exactly, or GetAxis throws.
		float speed = Input.GetAxis("Horizontal");
		anim.SetFloat("speed",speed);


	}

}
