/*
 * Holds a reference to an animation for the 3D UI camera.
 */
using UnityEngine;

public class XUI3DCamera : Proto
{
    public Animation Anim;
}
