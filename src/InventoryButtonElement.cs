using UnityEngine;

/// <summary>
/// A part of the inventory button that lights up in a colour after a delay and fades back.
/// </summary>
public class InventoryButtonElement : axMono
{
    Renderer Renderer;
    Color BaseColor;
    Color Highlight;
    float Delay;
    float Duration;
    bool Pending;
    axI.LerpColor IColor;

    public void play(float delay, float duration, Color color)
    {
        Delay = delay;
        Duration = duration;
        Highlight = color;
        Pending = true;
    }

    void Awake()
    {
        Renderer = GetComponentInChildren<Renderer>();
        BaseColor = Renderer.material.color;
        IColor = new axI.LerpColor(
            (v) => { Renderer.material.color = v; },
            () => { return Renderer.material.color; });
    }

    void Update()
    {
        if (Pending && com.time.dec(ref Delay) == 0)
        {
            Pending = false;
            IColor.go(Highlight, BaseColor, Duration);
        }
        IColor.process();
    }
}
