/*
 * UI camera that finds its camera among its children in construct and exposes it through cam.
 */
using UnityEngine;

public class XUICamera : Proto
{
    public Animation Anim;

    Camera Camera;

    public Camera cam()
    {
        return Camera;
    }

    public override void construct()
    {
        Camera = GetComponentInChildren<Camera>();
    }
}
