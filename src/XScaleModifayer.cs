using UnityEngine;

/// <summary>
/// Scales X
/// </summary>
public class XScaleModifayer : MonoBehaviour {
    /// <summary>
    /// if true scale down only
    /// </summary>
    public bool scaleDownOnly = false;
    /// <summary>
    /// if true calcualte scale only once at startup
    /// </summary>
    public bool calulateStartOnly = false;

    public float XMaxSize = 10;  //this is procentage of current scree-width.

    void Awake() {
        Calculate();
    }

    void FixedUpdate() {
        // Runs at the physics rate. Each pass multiplies the current scale by a ratio, and that
        // ratio is 1 once the width already matches.
        if (!calulateStartOnly) Calculate();
    }

    public void Calculate() {
        var bounds = PreviewScreenUtil.getObjectBounds(this.gameObject);

        // XMaxSize is a percentage of screen width. A width of 1080 with XMaxSize 10 gives a
        // target of 108.
        var MaxSize = UnityEngine.Screen.width / 100f * XMaxSize;
        if (bounds.width < MaxSize && scaleDownOnly) return;  

        // Scales every axis by the same ratio, so the proportions are kept. With scaleDownOnly
        // off, a narrow object is also scaled up to the target.
        float ratio = MaxSize / bounds.width;
        transform.localScale = transform.localScale * ratio;
    }
}
