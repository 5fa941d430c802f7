using UnityEngine;

/// <summary>
/// XWave Contact handler - requires parent XWave in hierarchy.
/// </summary>
public class XWaveContactHandler : axMono {
    protected XWave Wave;

    void Awake() {
        // Only the parent lookup at Awake is done, so a handler moved under another wave keeps its
        // old Wave.
        Wave = GetComponentInParent<XWave>();
        if (!Wave) {
            Debug.LogError("XBody: cannot find XWave in any parent object of " + name);
        }
    }
}
