/*
 * Passes each 2D trigger this object enters to the parent's TreasurePlayer.Crash.
 */
using UnityEngine;




public class CrashScript : MonoBehaviour {



    void OnTriggerEnter2D(Collider2D coll)
    {
        transform.parent.GetComponent<TreasurePlayer>().Crash(coll);
    }
}
