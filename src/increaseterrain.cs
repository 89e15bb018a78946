using UnityEngine;

/// <summary>
/// While enabled, raises myterrain a small step each frame under this object (the ripper's churned
/// ground). On the excavator's dig point its trigger also counts each dig during the excavation
/// task.
/// </summary>
public class increaseterrain : MonoBehaviour
{
    public Terrain myterrain;

    void Update()
    {
        TerrainData data = myterrain.terrainData;
        Vector3 local = transform.position - myterrain.transform.position;
        int x = Mathf.RoundToInt(local.x / data.size.x * (data.heightmapWidth - 1));
        int y = Mathf.RoundToInt(local.z / data.size.z * (data.heightmapHeight - 1));
        if (x < 0 || y < 0 || x >= data.heightmapWidth || y >= data.heightmapHeight)
        {
            return;
        }
        float[,] height = data.GetHeights(x, y, 1, 1);
        height[0, 0] += 0.002f;
        data.SetHeights(x, y, height);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Terrain") && PlayerPrefs.GetInt("ExcavationTask") == 1)
        {
            GameplayScreensHandler.DigCount++;
            GameObject.Find("GamePlaySceneHandler").GetComponent<GameplayScreensHandler>().TaskChecker();
            if (GetComponent<DiggTerrainDeActive>() != null)
            {
                GetComponent<DiggTerrainDeActive>().DisableScript();
            }
        }
    }
}
