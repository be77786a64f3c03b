/*
 * Gives other scripts one static Instance, set in Awake, for playing one-shot clips and switching
 * the ship sound on and off; Instance is null until Awake runs.
 */
using UnityEngine;

public class SoundManger : MonoBehaviour
{
    public AudioSource soundSource;
    public AudioClip  ButtonSound1, ButtonSound2, GameMusic, GoodsLoadSound;
   
    public AudioSource shipsounds;
    private static  SoundManger instance;
    public static SoundManger Instance {
        get { return instance; }
    }

	// Use this for initialization
    void Awake()
    {
        instance = this;
		soundSource = GetComponent<AudioSource> ();
        // GetComponentInChildren checks this object first, so if it has its own AudioSource,
        // shipsounds gets the same source as soundSource.
        shipsounds = GetComponentInChildren<AudioSource>();
	
	}
    
	public void playButtonSound1()
    {
        soundSource.PlayOneShot(ButtonSound1);
    }

    public void playButtonSound2()
    {
        soundSource.PlayOneShot(ButtonSound2);
    }
   
    public void playGoodsLoadSound()
    {
        soundSource.PlayOneShot(GoodsLoadSound);
    }
    //Cargoship sound
    public void CargoShipRunrunOn()
    { 
        shipsounds.enabled = true;
    }
    public void CargoShipRunsoundoff()
    {
        shipsounds.enabled = false;
    }
}
