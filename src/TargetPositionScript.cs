using UnityEngine;

public class TargetPositionScript : MonoBehaviour
{
    private static TargetPositionScript instance;
    public   Transform[] targetPosition ;
    public static TargetPositionScript Instance {
        get { return instance;}
    
    }
	// Use this for initialization
	void Awake () {
        // The last instance to wake becomes Instance. Read it only after Awake.
        instance = this;
	}
	
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	
	}
}
