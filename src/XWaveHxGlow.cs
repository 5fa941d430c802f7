/*
 * Flash effect that shows Shapes and fades their renderers' color from GlowColor to black over
 * Duration.
 */
using UnityEngine;

/// <summary>
/// Power collect flashed effect for shield.
/// </summary>
public class XWaveHxGlow : axMono {
    public Transform Shapes;
    public Color GlowColor;
    public float Duration;

    axI.LerpColor ICol;
    Renderer[] Renderers;

    void Awake() {
        Renderers = com.surf.getRenderers(Shapes);
        // Renderers are collected once in Awake. The third callback given to LerpColor deactivates
        // Shapes.
        ICol = new axI.LerpColor(
            (v) => { com.surf.setColor(Renderers, v); },
            () => { return ICol.current(); },
            (v) => { Shapes.gameObject.SetActive(false); }
        );
    }

    public void flash() {
        Shapes.gameObject.SetActive(true);
        ICol.go(GlowColor, Color.black, Duration);
    }

    void Update() {
        ICol.process();
    }
}
