/*
 * Runs a timed hand-off. DisableScript turns this collider off at once; one second later
 * increaseterrain is stopped and the parent's collider is enabled; three seconds after that this
 * collider returns.
 */
using UnityEngine;

public class DiggTerrainDeActive : MonoBehaviour
{
    public void DisableScript()
    {
        Invoke("DisableNow",1f);
        gameObject.GetComponent<BoxCollider>().enabled = false;
        
    }
    void DisableNow()
    {
        gameObject.GetComponent<increaseterrain>().enabled = false;
        gameObject.transform.parent.GetComponent<BoxCollider>().enabled = true;
        Invoke("EnableDigCollider", 3f);
    }
    void EnableDigCollider()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true; 
    }
}
