/*
 * Tests crater dents on a 9 × 9 heightmap spread over 8 × 8 units. It checks which cells a
 * texture-shaped dent lowers, by how much, and that heights never go below zero.
 */
using UnityEngine;
using Xunit;

public class TerrainTests : GameTest
{
    [Fact]
    public void ADentAtTheHeightmapsEdgeLowersOnlyTheInsideAndStopsAtZero()
    {
        var terrain = new GameObject("Ground").AddComponent<Terrain>();
        terrain.terrainData = new TerrainData(9, new Vector3(8, 10, 8));
        var start = new float[9, 9];
        start[0, 0] = 0.02f;
        start[0, 1] = start[2, 2] = start[3, 3] = start[5, 6] = start[7, 6] = start[6, 7] = 0.5f;
        terrain.terrainData.SetHeights(0, 0, start);

        // A 5 × 5 dent of depth 0.05 at the corner lowers cells up to index 2 but not index 3. The
        // corner cell, at 0.02, is held at 0 rather than going negative.
        Utills.DeformTerrainOptimized(new Vector3(0, 0, 0), terrain, new TextureInfo(new Texture2D(5, 5), 0.05f));
        float[,] h = terrain.terrainData.GetHeights(0, 0, 9, 9);
        Assert.Equal(0f, h[0, 0]);
        Assert.Equal(0.45f, h[0, 1], 4);
        Assert.Equal(0.45f, h[2, 2], 4);
        Assert.Equal(0.5f, h[3, 3]);

        // A crater texture wider than high dents as many heightmap rows as it is wide.
        Utills.DeformTerrainOptimized(new Vector3(6, 0, 6), terrain, new TextureInfo(new Texture2D(3, 1)));
        // Together the two dents take 0.13 from rows 5–7 of column 6 (0.5 → 0.37). The one without
        // a depth therefore removes 0.03, while column 7 is left untouched.
        Utills.DeformTerrainOptimized(new Vector3(6, 0, 6), terrain, new TextureInfo(new Texture2D(3, 1), 0.1f));
        h = terrain.terrainData.GetHeights(0, 0, 9, 9);
        Assert.Equal(0.37f, h[5, 6], 4);
        Assert.Equal(0.37f, h[7, 6], 4);
        Assert.Equal(0.5f, h[6, 7]);
    }
}
