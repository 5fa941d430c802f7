using UnityEngine;

/// <summary>
/// Keeps position of the object in camera viewport.
/// Uses viewport coordinates to set the position of a game object.
/// </summary>
public class FixPositionInCamera: axMono {

    /// <summary>
    /// RelativeX and RelativeY choose which stored viewport axis feeds an output axis, so X can
    /// follow the initial Y.
    /// </summary>
    public enum Fix {
        None,
        RelativeX,
        RelativeY,
        Exact,
        ScreenOffsetToBottom
    };

    public Fix FixX = Fix.RelativeX;
    public Fix FixY = Fix.RelativeY;

    /// <summary>
    /// Used only when fix position mode set to Exact.
    /// </summary>
    public Vector2 Exact;

    /// <summary>
    /// An offset applied to a target position, all offsets are in viewport space (not pixels).
    /// </summary>
    public Vector2 Offset;

    public Camera Camera;

    Vector3 InitialViewportPosition;

    /// <summary>
    /// Stores the current viewport position of the object as the initial one.
    /// </summary>
    public void fix() {
        // Stores the viewport point, including z depth, which later keeps the object at the same
        // distance from the camera.
        InitialViewportPosition = Camera.WorldToViewportPoint(transform.position);
    }

    /// <summary>
    /// Keeps relative initial position depending on fix
    /// </summary>
    public void reposition(){
        // Modes that no switch case handles leave the stored viewport value in place.
        float x = InitialViewportPosition.x;
        switch(FixX){
            case Fix.RelativeX: x = InitialViewportPosition.x; break;
            case Fix.RelativeY: x = InitialViewportPosition.y; break;
            case Fix.Exact: x = Exact.x; break;
            case Fix.ScreenOffsetToBottom: 
                // Uses the screen Y in pixels as the screen X, so the distance from the left edge
                // matches the distance from the bottom in pixels. For example, screen Y 100
                // becomes screen X 100.
                Vector3 sp = Camera.ViewportToScreenPoint(InitialViewportPosition);
                x = Camera.ScreenToViewportPoint(new Vector3(sp.y, sp.y, sp.z)).x; 
                break;
        }

        // ScreenOffsetToBottom has no Y case, so the Y axis keeps the initial viewport Y.
        float y = InitialViewportPosition.y;
        switch (FixY){
            case Fix.RelativeX: y = InitialViewportPosition.x; break;
            case Fix.RelativeY: y = InitialViewportPosition.y; break;
            case Fix.Exact: y = Exact.y; break;
        }

        Vector3 tpos = new Vector3(x + Offset.x, y + Offset.y, InitialViewportPosition.z);
        Vector3 wpos = Camera.ViewportToWorldPoint(tpos);
        // An axis set to None keeps its current world value, but z always takes the recomputed
        // world z.
        transform.position = new Vector3(
            FixX == Fix.None ? transform.position.x : wpos.x,
            FixY == Fix.None ? transform.position.y : wpos.y, wpos.z);
    }

    void Awake(){
        // Runs in Awake, so the position at load time becomes the reference for later
        // repositioning.
        fix();
    }

    void Update(){
        reposition();
    }
}
