/*
 * Steers a ship toward a target transform each frame, with its horn on, until a static flag is
 * set. Touching a trigger tagged "point" sets the flag, which stops the ship, reduces time,
 * switches from the ship camera to the player camera and puts the game back into gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
public class BigShipscript : MonoBehaviour
{
    public Transform point;
    public GameObject playerCamera;
    public GameObject BigShipCamera;
    /// <summary>
    /// Static, so every instance shares it; Awake sets it back to false.
    /// </summary>
    public static bool Istriggr;
    public AudioSource horn;
    float speed = 6;
    private void Awake()
    {
        
        if (gameObject.GetComponent<BoxCollider>() == null)
        {
            gameObject.GetComponentInChildren<BoxCollider>();
           
        }
        ContainerGenrateScript.loadContainer = true;
        horn=GetComponent<AudioSource>();
        Istriggr = false;
    }
    private void Update()
    {
        // The horn component is re-enabled every frame while the ship is still moving.
        if (Istriggr==false)
        {
            lookatpoint();
            horn.enabled = true;
        }
        else
        {
            horn.enabled = false;
        }
        
    }
    public void lookatpoint( )
    {
        transform.LookAt(point);
        // After LookAt, local z points at the target. With speed 6, each second moves 6 units toward
        // it and 6 sideways.
        gameObject.transform.Translate(new Vector3(speed * Time.deltaTime, 0, speed * Time.deltaTime));
    }
    private void OnTriggerEnter(Collider coll)
    {
        Debug.Log("Biggggggggggggggggg Ship trigger"+coll.gameObject.tag);
        if (coll.gameObject.tag == "point")
        {
            Istriggr = true;
            GameplayManager.Instance.reduceTime();
            Debug.Log("Biggggggggggggggggg Ship trigger" + coll.gameObject.tag);
            BigShipCamera.SetActive(false);
            playerCamera.SetActive(true);
            GameplayManager.Instance.CurrentStates =GameplayManager.MainState. GamePlay;
            // Places the touched object exactly on the target's position.
            coll.gameObject.transform.position = point.transform.position;
        }
        if (coll.gameObject.tag=="Player")
        {
            // Expects a Rigidbody on the Player object.
            coll.gameObject.GetComponent<Rigidbody>().useGravity = true;
            coll.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, -1, 0));
        }
    }

}
