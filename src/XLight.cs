using UnityEngine;

/// <summary>
/// Wraps the Light on the same GameObject with two interpolators, so its color and intensity can
/// slide to a target over a duration. Both interpolators are advanced every Update.
/// </summary>
public class XLight : axMono
{
    private Light Light;

    axI.LerpColor ColorI;
    axI.LerpFloat IntensityI;

    public Light handle()
    {
        return Light;
    }

    public void slideColor(Color col, float duration)
    {
        ColorI.go(col, duration);
    }

    public void slideIntensity(float intensity, float duration)
    {
        IntensityI.go(intensity, duration);
    }

    void Awake()
    {
        // Needs a Light component on this GameObject. Awake has to run before any slide call,
        // because it creates the interpolators.
        Light = GetComponent<Light>();

        // The setter and getter lambdas act on the Light that is stored here.
        ColorI = new axI.LerpColor(v => Light.color = v,
                                   ()  => Light.color,
                                   null);

        IntensityI = new axI.LerpFloat(v => Light.intensity = v,
                                       ()  => Light.intensity,
                                       null);
    }

    void Update()
    {
        ColorI.process();
        IntensityI.process();
    }
}
