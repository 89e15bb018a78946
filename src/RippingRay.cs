/*
 * On each frame, casts a 3-unit ray along the local down axis. While the hit is tagged Terrain, it
 * points this object's increaseterrain at TerrainData and enables it; any other hit disables it.
 */
using UnityEngine;

public class RippingRay : MonoBehaviour
{
    public Terrain TerrainData;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        Vector3 down = transform.TransformDirection(Vector3.down);
        Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.down), Color.yellow);
        // When the ray hits nothing, increaseterrain keeps its last state, so it stays enabled
        // after the object lifts clear of the terrain.
        if (Physics.Raycast(transform.position, down, out hit, 3f))
        {
           
               if (hit.collider.tag == "Terrain")
                {
                    Debug.Log("Terrain");
                    gameObject.GetComponent<increaseterrain>().myterrain = TerrainData;
                    gameObject.GetComponent<increaseterrain>().enabled = true;
                }
                else
                {
                    gameObject.GetComponent<increaseterrain>().enabled = false;
                }
         
        }
    }
}
