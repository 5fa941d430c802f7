using UnityEngine;

/// <summary>
/// Setup Camera sorting. Sets the transparency sort mode
/// of the attached camera.
/// </summary>
[ExecuteInEditMode]
public class SetupCameraSorting : axMono {
    public TransparencySortMode SortingMode;

    /// <summary>
    /// ExecuteInEditMode makes Awake also apply the sort mode in the editor.
    /// </summary>
    void Awake() {
        Camera cam = GetComponent<Camera>();
        if(cam) {
            cam.transparencySortMode = SortingMode;
        } else {
            Debug.LogWarning("SetupCameraSorting: no Camera component attached.");
        }        
    }
}
