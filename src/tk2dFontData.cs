using UnityEngine;

/// <summary>
/// Serializable lets Unity save these fields inside the font data asset.
/// </summary>
[System.Serializable]
public class tk2dFontChar
{
    public Vector3 p0, p1; // v0 and v1 are *local space* coordinates
    public Vector3 uv0, uv1;
    public bool flipped;
    public Vector2[] gradientUv; // These are in pixel coordinates
    public float advance; // used during generation
}

[System.Serializable]
public class tk2dFontKerning
{
    public int c0, c1;
    public float amount;
}
