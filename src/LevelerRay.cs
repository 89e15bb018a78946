/*
 * On each frame, casts a 6-unit ray along the object's local down axis. When it hits an object
 * tagged Terrain, that terrain's heights are restored to their saved state through its
 * ResetTerrainHeight, which must be present or the call throws.
 */
using UnityEngine;

public class LevelerRay : MonoBehaviour
{ 
	// Use this for initialization
	void Start ()
	{
      
	}
	
	// Update is called once per frame
	void Update ()
	{
        RaycastHit hit;

        Vector3 down = transform.TransformDirection(Vector3.down);
        Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.down), Color.yellow);
        if (Physics.Raycast(transform.position, down, out hit, 6f))
        {

                if (hit.collider.tag == "Terrain")
                {
                    hit.collider.gameObject.GetComponent<ResetTerrainHeight>().ResetCallTerrain();
                }
            
          
        }
    }
}
