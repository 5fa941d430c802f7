/*
 * Background camera. It holds two color interpolators, one for the camera's clear color and one
 * for the sky material, and advances both in process2. The world camera calls setRoll so this view
 * turns with it.
 */
using UnityEngine;

public class XStarfieldCamera : Proto
{
    public Renderer Sky;

    Camera Camera;

    axI.LerpColor ColorBgI;
    axI.LerpColor ColorSkyI;

    public void reset()
    {
        setRoll(0);
    }

    // Transforms
    public void setRoll(float angle) // angle is absolute
    {
        // Rotates this object's own transform, which is where GetComponent found the camera.
        transform.localRotation = Quaternion.Euler(transform.localRotation.x, transform.localRotation.y, angle);
    }

    // Colors
    public void slideBackgroundColor(Color col, float duration)
    {
        ColorBgI.go(col, duration);
    }

    public void slideSkyColor(Color col, float duration)
    {
        ColorSkyI.go(col, duration);
    }

    // Getters

    public Camera cam()
    {
        return Camera;
    }

    public override void construct()
    {
        // Takes the camera from this same object rather than from a child, unlike the other camera
        // rigs.
        Camera = GetComponent<Camera>();
        ColorBgI = new axI.LerpColor((v) => { Camera.backgroundColor = v; }, () => { return Camera.backgroundColor; });
        // Writing Sky.material gives the sky renderer its own material instance.
        ColorSkyI = new axI.LerpColor((v) => { Sky.material.color = v; }, () => { return Sky.material.color; });
    }

    public override void process2()
    {
        ColorBgI.process();
        ColorSkyI.process();
    }
}
