// Stand-in for the NGUI widgets (plug-in not on these machines): a label, a sprite and a texture holding what the scripts set, and NGUITools.RandomRange.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public int width;
    public int height;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public static class NGUITools
{
    /// <summary>
    /// A random int from min to max, both ends included.
    /// </summary>
    public static int RandomRange(int min, int max)
    {
        return Random.Range(min, max + 1);
    }
}
