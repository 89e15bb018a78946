using UnityEngine;

public class Utills
{
    /// <summary>
    /// Lowers the heightmap patch centred under a world point by the texture's alpha. Heights stay
    /// at or above 0, the part past the heightmap's edges is left out, and only the patch is read
    /// and written.
    /// </summary>
    public static void DeformTerrainOptimized(Vector3 point, Terrain terrain, TextureInfo textureInfo)
    {
        TerrainData data = terrain.terrainData;
        Vector3 local = point - terrain.transform.position;
        float[,] alpha = textureInfo.Alpha;
        int left = Mathf.RoundToInt(local.x / data.size.x * (data.heightmapWidth - 1)) - alpha.GetLength(1) / 2;
        int top = Mathf.RoundToInt(local.z / data.size.z * (data.heightmapHeight - 1)) - alpha.GetLength(0) / 2;

        int x0 = Mathf.Max(left, 0), y0 = Mathf.Max(top, 0);
        int x1 = Mathf.Min(left + alpha.GetLength(1), data.heightmapWidth);
        int y1 = Mathf.Min(top + alpha.GetLength(0), data.heightmapHeight);
        if (x1 <= x0 || y1 <= y0)
        {
            return;
        }

        float[,] heights = data.GetHeights(x0, y0, x1 - x0, y1 - y0);
        for (int y = 0; y < y1 - y0; y++)
        {
            for (int x = 0; x < x1 - x0; x++)
            {
                heights[y, x] = Mathf.Max(0f, heights[y, x] - alpha[y0 - top + y, x0 - left + x]);
            }
        }
        data.SetHeights(x0, y0, heights);
    }
}
