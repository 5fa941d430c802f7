using UnityEngine;

/// <summary>
/// Keeps relative position between this object and the Anchor.
/// </summary>
public class FixedOffset: axMono {
    /// <summary>
    /// Initial keeps the offset measured at Awake, and Exact keeps the Offset field.
    /// </summary>
    public enum AnchorFix {
        Initial,
        Exact
    };

    public AnchorFix Fix;
    public Transform Anchor;

    /// <summary>
    /// Position offset to be kept between this object and Anchor object.
    /// </summary>
    public Vector3 Offset;

    /// <summary>
    /// Stays zero when no Anchor is set at Awake, so an anchor assigned later in Initial mode snaps
    /// onto the anchor.
    /// </summary>
    Vector3 InitialOffset = Vector3.zero;

    void Awake() {
        if (Anchor) {
            InitialOffset = transform.position - Anchor.transform.position;
        }
    }

    void Update() {
        // Without an anchor the object is left where it is.
        if (Anchor) {
            switch (Fix) {
                case AnchorFix.Initial: transform.position = Anchor.position + InitialOffset; break;
                case AnchorFix.Exact: transform.position = Anchor.position + Offset; break;
            }
        }
    }
}
