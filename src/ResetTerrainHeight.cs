/*
 * Snapshots the required Terrain's whole heightmap at Start, then writes it back when
 * ResetCallTerrain is called or when the component is disabled, undoing all height changes in one
 * call.
 */
using UnityEngine;
[RequireComponent(typeof(Terrain))]
public class ResetTerrainHeight : MonoBehaviour
{

    private Terrain terrain;
    float[,] originalHeights;

    void OnDisable()
    {
        terrain.terrainData.SetHeights(0, 0, originalHeights);
    }

    void Start()
    {

        terrain = GetComponent<Terrain>();

        originalHeights =
            terrain.terrainData.GetHeights(0, 0,
            terrain.terrainData.heightmapWidth,
            terrain.terrainData.heightmapHeight);
    }

    public void ResetCallTerrain()
    {
        terrain.terrainData.SetHeights(0, 0, originalHeights);
    }
}
