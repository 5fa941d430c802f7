/*
 * Scales Body relative to the scale captured in Awake. scale multiplies X and Y, scaleAcross
 * multiplies only X, and Z is kept.
 */
using UnityEngine;

public class XSpark: axMono {
    public Transform Body;
    Vector2 InitialScale;

    void Awake() {
        InitialScale = Body.localScale;
    }

    public void scale(float s) {
        Body.localScale = new Vector3(InitialScale.x * s, InitialScale.y * s, Body.localScale.z);
    }

    public void scaleAcross(float s) {
        Body.localScale = new Vector3(InitialScale.x * s, Body.localScale.y, Body.localScale.z);
    }
}
