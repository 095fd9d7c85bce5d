// Stands in for JPGEncoder, the script that encodes a texture as a JPEG file, by handing the pixels to StbImageWriteSharp.
using System.IO;
using StbImageWriteSharp;
using UnityEngine;

public class JPGEncoder
{
    Texture2D texture;
    float quality;
    byte[] bytes;

    public JPGEncoder(Texture2D texture, float quality)
    {
        this.texture = texture;
        this.quality = quality;
    }

    public void doEncoding()
    {
        int width = texture.width, height = texture.height;
        Color[] pixels = texture.GetPixels();
        byte[] rgb = new byte[width * height * 3];
        // The texture's rows run bottom to top, the file's top to bottom.
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
            {
                Color c = pixels[(height - 1 - y) * width + x];
                int i = (y * width + x) * 3;
                rgb[i] = channel(c.r);
                rgb[i + 1] = channel(c.g);
                rgb[i + 2] = channel(c.b);
            }
        MemoryStream stream = new MemoryStream();
        new ImageWriter().WriteJpg(rgb, width, height, ColorComponents.RedGreenBlue, stream, (int)quality);
        bytes = stream.ToArray();
    }

    static byte channel(float v) { return (byte)(System.Math.Clamp(v, 0f, 1f) * 255 + 0.5f); }

    public byte[] GetBytes() { return bytes; }
}
