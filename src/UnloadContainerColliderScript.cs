/*
 * A trigger zone for unloading: when a "Player"-tagged object enters, it sets
 * LoadContainerScript.un_load, plays the goods-load sound, shows goodsonplayer and hides
 * CargoShipGoods.
 */
using UnityEngine;
using System.Collections;

public class UnloadContainerColliderScript : MonoBehaviour {
    private  GameObject[] load1;
    private GameObject[] load2;
    private GameObject[] load3;
    public GameObject goodsonplayer;
    public GameObject CargoShipGoods;
    void OnTriggerEnter(Collider coll)
    {
        Debug.Log("Collided With Unload Collider" + coll.gameObject.tag);
		if(coll.gameObject.tag.Contains("Player"))
        {
			// The coroutine only yields once, so the lines below run in this same frame rather
			// than after its three-second wait.
			StartCoroutine ("waitforUload");
			LoadContainerScript.un_load = true;
			SoundManger.Instance.playGoodsLoadSound();
            goodsonplayer.SetActive(true);
            CargoShipGoods.SetActive(false);

        }

    }
    public void DestroyBigShipContainer(GameObject[] load)
    {
        for(int i = 0; i <load.Length; i++)
        {
            Debug.Log("Game Object name====" + load[i].tag);
            Destroy(load[i]);

        }
    }
	IEnumerator waitforUload()
	{
		yield return new WaitForSeconds(3.0f);


	}
}
