using UnityEngine;

/// <summary>
/// Shared helpers reached through the one instance.
/// </summary>
public class Singleton
{
    private static Singleton mInstance = null;

    public static Singleton Instance()
    {
        if (mInstance == null)
        {
            mInstance = new Singleton();
        }
        return mInstance;
    }

    /// <summary>
    /// Puts every Renderer of obj and its children on that sorting layer and order, e.g. an
    /// explosion at order 10 on "TextMesh" draws above the captions.
    /// </summary>
    public void SortLayerParticles(GameObject obj, string layer, int order)
    {
        foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>())
        {
            renderer.sortingLayerName = layer;
            renderer.sortingOrder = order;
        }
    }
}
