using UnityEngine;

/// <summary>
/// Shared material that allows color control and can be shared between
/// renderers.
/// </summary>
public class SharedMaterial: axMono {

    /// <summary>
    /// Default material color.
    /// </summary>
    public Color DefaultColor;

    /// <summary>
    /// Shared material to be used by renderer.
    /// </summary>
    public Material Material;

    /// <summary>
    /// Its getter returns the interpolator's own value, so the material colour is never read back.
    /// </summary>
    axI.LerpColor IColor;

    /// <summary>
    /// Interpolate the specified color.
    /// </summary>
    public void slideColor(Color col, float duration) {
        // Awake must have run, because IColor is created there.
        IColor.go(col, duration);
    }

    /// <summary>
    /// Reset default material color.
    /// </summary>
    public void reset(float duration = 0) {
        // With the default duration of 0 the reset is meant to be immediate; it still depends on
        // Update calling process.
        IColor.go(DefaultColor, duration);
    }

    void setColor(Color col){
        Material.color = col;
    }

    /// <summary>
    /// Creates the interpolator in Awake, so calls to slideColor or reset before Awake fail on a
    /// null reference.
    /// </summary>
    void Awake() {
        IColor = new axI.LerpColor(
            (v) => {setColor(v);},
            () => { return IColor.current(); }
        );
    }
    
    void Update() {
        IColor.process();
    }
}
