using UnityEngine;

public static class UIUtilities
{
    public static Texture2D CreateTexture(int width, int height, Color col)
    {
        Color[] array = new Color[width * height];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = col;
        }
        Texture2D texture2D = new Texture2D(width, height);
        // Repeat lets a 1x1 texture tile across any rect it is drawn into.
        texture2D.wrapMode = TextureWrapMode.Repeat;
        texture2D.SetPixels(array);
        texture2D.Apply();
        // The texture is neither saved nor unloaded with scenes, so the caller must destroy it.
        texture2D.hideFlags = HideFlags.HideAndDontSave;
        return texture2D;
    }

    public static Texture2D CreateTexture(Color col)
    {
        return UIUtilities.CreateTexture(1, 1, col);
    }
}
