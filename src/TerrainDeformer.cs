/*
 * Saves the target terrain's heightmap at Start and builds crater data from CraterTexture scaled
 * by AlphaIntensity. On each collision it passes the first contact point to
 * Utills.DeformTerrainOptimized, and on quitting it writes the saved heights back.
 */
using UnityEngine;

public class TerrainDeformer : MonoBehaviour
{
    public Texture2D CraterTexture;
    public float AlphaIntensity;

    public Terrain targetTerrain; //Attach the desired terrain in inspector
    
    float[,] SavedTerrainState { get; set; }

    float[,] craterShape { get; set; }

    TextureInfo textureInfo { get; set; }

    void Start()
    {
        SavedTerrainState = targetTerrain.terrainData.GetHeights(0, 0, targetTerrain.terrainData.heightmapWidth, targetTerrain.terrainData.heightmapHeight);
        textureInfo = new TextureInfo(CraterTexture, AlphaIntensity);
    }

    void OnApplicationQuit()
    {
        targetTerrain.terrainData.SetHeights(0, 0, SavedTerrainState);
    }

    void OnCollisionEnter(Collision _colObject)
    {
        // Only the first contact point is used, so a collision that touches at several points
        // deforms the terrain at one spot.
        Utills.DeformTerrainOptimized(_colObject.contacts[0].point, targetTerrain, textureInfo);
    }
}
