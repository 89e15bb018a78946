/*
 * On each frame, casts a 4-unit ray along the local down axis and restores the saved heights of
 * any Terrain-tagged object it hits, working like LevelerRay with a shorter reach.
 */
using UnityEngine;

public class RollerRay : MonoBehaviour
{

	// Update is called once per frame
	void Update ()
	{
        RaycastHit hit;

        Vector3 down = transform.TransformDirection(Vector3.down);
        Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.down), Color.yellow);
        if (Physics.Raycast(transform.position, down, out hit, 4f))
        {
            if (hit.collider.tag == "Terrain")
            {
                hit.collider.gameObject.GetComponent<ResetTerrainHeight>().ResetCallTerrain();
            }
         
        }
       
      
    }
}
