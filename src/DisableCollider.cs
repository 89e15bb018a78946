/*
 * When this trigger touches anything tagged Terrain, it disables the parent's BoxCollider, and
 * this class never turns it back on.
 */
using UnityEngine;

public class DisableCollider : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Terrain"))
        {
            transform.parent.GetComponent<BoxCollider>().enabled = false;
        }
    }


}
