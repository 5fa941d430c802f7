// Stand-in for the PreviewScreenUtil helper: an object's on-screen bounds.
using UnityEngine;

public static class PreviewScreenUtil
{
    /// <summary>
    /// The screen rectangle, in pixels, of the object's renderers (its children's included) as
    /// Camera.main shows them; an empty rectangle when it has no renderer.
    /// </summary>
    public static Rect getObjectBounds(GameObject go)
    {
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
        if (renderers.Length == 0)
        {
            return new Rect();
        }
        Bounds world = renderers[0].bounds;
        foreach (Renderer r in renderers)
        {
            world.Encapsulate(r.bounds);
        }
        Camera camera = Camera.main;
        Vector3 min = camera.WorldToScreenPoint(world.min);
        Vector3 max = min;
        for (int i = 1; i < 8; i++)
        {
            Vector3 p = camera.WorldToScreenPoint(new Vector3(
                (i & 1) != 0 ? world.max.x : world.min.x,
                (i & 2) != 0 ? world.max.y : world.min.y,
                (i & 4) != 0 ? world.max.z : world.min.z));
            min = Vector3.Min(min, p);
            max = Vector3.Max(max, p);
        }
        return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
    }
}
