using UnityEngine;

public static class UIUtilities
{
    /// <summary>
    /// Builds textures filled with a single colour; the one-argument overload makes a 1x1 texture.
    /// </summary>
    public static Texture2D CreateTexture(int width, int height, Color col)
    {
        Color[] pixels = new Color[width * height];
        for (int i = 0; i < pixels.Length; i++)
        {
            pixels[i] = col;
        }
        Texture2D texture = new Texture2D(width, height);
        // Repeat wrapping lets a tiny texture tile across any rect it is drawn into.
        texture.wrapMode = TextureWrapMode.Repeat;
        texture.SetPixels(pixels);
        texture.Apply();
        // HideAndDontSave keeps the texture out of the hierarchy and away from automatic
        // unloading, so the caller owns its destruction.
        texture.hideFlags = HideFlags.HideAndDontSave;
        return texture;
    }

    public static Texture2D CreateTexture(Color col)
    {
        return UIUtilities.CreateTexture(1, 1, col);
    }
}
