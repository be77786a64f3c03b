/*
 * On a collision with any object whose tag contains "Player", takes half of GameplayManager's time
 * away, e.g. 60 becomes 30, and then has it recheck the timer.
 */
using UnityEngine;

public class OverSeazeMessage : MonoBehaviour
{



    void Start()
    {

    }
    void Update()
    {



    }


    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag.Contains("Player"))
        {
            Debug.Log("I'm going to die,,,,,,,,,,,,,,,,,,Hited me Player");
            GameplayManager.Instance.time -= GameplayManager.Instance.time * 50 / 100;
            GameplayManager.Instance.TimerCkeck();

        }
    }
}
