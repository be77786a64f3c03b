/*
 * Preloads a StartApp ad at start and, when Escape is released, quits unless StartApp's back-press
 * handler returns true.
 */
using UnityEngine;


public class StartAppBackPlugin : MonoBehaviour
{

		void Start ()
		{
			//To preload ad
			StartApp.StartAppWrapper.loadAd ();
		}

		void Update ()
		{


			if (Input.GetKeyUp (KeyCode.Escape)) {
				if (!StartApp.StartAppWrapper.onBackPressed (this.gameObject.name))
					exit ();
			}

		}

		void exit ()
		{
      
			Application.Quit ();

		}
}
