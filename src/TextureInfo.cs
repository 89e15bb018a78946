/*
 * Turns a texture's alpha channel into a width-by-height float grid scaled by an intensity factor,
 * kept alongside the texture for terrain deformation to read. GetPixels requires a readable
 * texture.
 */
using UnityEngine;

public class TextureInfo
{
    float[,] _Alpha;

    /// <summary>
    /// This matches the two-argument constructor with the intensity fixed at 0.03.
    /// </summary>
    public TextureInfo(Texture2D _texTexture2D)
    {
        Texture = _texTexture2D;
        Color[] pixels = Texture.GetPixels();

        float[,] tempgradMap = new float[Texture.width, Texture.height];

        for (int y = 0; y < Texture.height; y++)
        {
            for (int x = 0; x < Texture.width; x++)
            {
                // GetPixels returns rows from the bottom up, left to right, so pixel (x, y) is at
                // y × width + x; on a 4-wide texture, (1, 2) reads index 9.
                tempgradMap[x, y] = pixels[y * (Texture.width) + x].a * 0.03f;
            }
        }

        _Alpha = tempgradMap;
    }

    public TextureInfo(Texture2D _texTexture2D, float _fAlphaIntensity)
    {
        Texture = _texTexture2D;
        Color[] pixels = Texture.GetPixels();

        float[,] tempgradMap = new float[Texture.width, Texture.height];

        for (int y = 0; y < Texture.height; y++)
        {
            for (int x = 0; x < Texture.width; x++)
            {
                // For example, an alpha of 1 with an intensity of 0.5 stores 0.5, and fully
                // transparent pixels store 0.
                tempgradMap[x, y] = pixels[y * (Texture.width) + x].a * _fAlphaIntensity;
            }
        }

        _Alpha = tempgradMap;
    }

    /// <summary>
    /// Crater's Texture
    /// </summary>
    public Texture2D Texture { get; set; }

    /// <summary>
    /// Clockwise inverted Alpha Data of Texture
    /// </summary>
    public float[,] Alpha
    {
        get
        {
            return _Alpha;
        }
    }
}
