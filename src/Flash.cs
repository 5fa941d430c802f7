using UnityEngine;

/// <summary>
/// Screen flash: a full-screen renderer (additive) that fades from a colour to black and hides.
/// </summary>
public class Flash : axMono
{
    public Renderer Renderer;

    axI.LerpColor ICol;

    void Awake()
    {
        ICol = new axI.LerpColor(
            (v) => { Renderer.material.color = v; },
            () => { return ICol.current(); },
            (v) => { Renderer.gameObject.SetActive(false); }
        );
    }

    public void flashBlack(Color color, float duration)
    {
        Renderer.gameObject.SetActive(true);
        ICol.go(color, Color.black, duration);
    }

    void Update()
    {
        ICol.process();
    }
}
