/*
 * Ends the level when a "Player"-tagged object hits it: hides PlayerGoods, stores a PlayerPrefs
 * flag for the next level, sets GameplayManager to Completed and sets the time scale to 1.
 */
using UnityEngine;

public class level_1ColliederScript : MonoBehaviour {

    private GameObject[] load4;
    private GameObject[] load5;
    private GameObject[] load6;

    public GameObject PlayerGoods;
	private bool  logCollisions;
	// Use this for initialization
	void Start () {
		logCollisions = true;
	
	}
	
	// Update is called once per frame
	void Update () {

      
	
	}
    void OnCollisionEnter(Collision coll)
    {
		if(logCollisions){
		    Debug.Log("Collision Occured "+coll.gameObject.tag);
		}
        if(coll.gameObject.tag.Contains("Player"))
        {
            PlayerGoods.SetActive(false);
			// logCollisions only gates the log above. It turns false after the first player hit.
			logCollisions =false;
			// The key uses the next build index, e.g. loadedLevel 2 stores "Level_3" = 1; Save
			// writes it to disk at once.
			PlayerPrefs.SetInt("Level_"+(Application.loadedLevel+1),1);
			PlayerPrefs.Save();
			Debug.Log(PlayerPrefs.GetInt ("Level_"+ (Application.loadedLevel + 1))+"Level_"+(Application.loadedLevel+1));
			GameplayManager.Instance.CurrentStates =GameplayManager.MainState.Completed;
			Time.timeScale =1.0f;
			
        }
    }
    /// <summary>
    /// Destroys each object in the array; the first log reads this object's tag, not the items'.
    /// </summary>
    public void DestroysmallContainer(GameObject[] load)
    {
        Debug.Log("load name" + gameObject.tag);
        for (int i = 0; i < load.Length; i++)
        {
            Debug.Log("Game Object name====" + load[i].tag);
            Destroy (load[i]);
           
        }
    }
	
}
