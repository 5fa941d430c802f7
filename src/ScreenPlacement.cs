/*
 * Places a transform at one of nine screen anchor points, moved inward by a pixel margin and kept
 * at its current depth from a camera. Eight public overloads take a GameObject or a Transform,
 * default the margin to zero and the camera to Camera.main. All of them pass to DoScreenPlacement,
 * which converts a screen point to world space and writes it to the position.
 */
using UnityEngine;

/// <summary>
/// Nine anchors on a 3x3 grid; each name gives the row first, then the column.
/// </summary>
public enum ScreenPosition { UpperLeft, UpperMiddle, UpperRight, Left, Middle, Right, LowerLeft, LowerMiddle, LowerRight }

//	Extension Methods require that this class must be static
public static class ScreenPlacementExtension {
	/// <summary>
	/// Camera.main supplies the rendering camera, so these overloads need a camera tagged
	/// MainCamera.
	/// </summary>
	public static void ScreenPlacement(this GameObject target, ScreenPosition position) {
		target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) {
		target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) {
		target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
	}
	
	/// <summary>
	/// For a Transform, target.transform returns that same transform.
	/// </summary>
	public static void ScreenPlacement(this Transform target, ScreenPosition position) {
		target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) {
		target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) {
		target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
	}
	
	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
        // zDistance is the target's depth in front of the camera along z; a camera at z=-10 and a
        // target at z=0 give 10. This keeps the target on its own z plane when the camera is
        // unrotated.
        Vector3 NewPos = Vector3.zero;
        //  Correct for the camera being in an off-zero position
        float zDistance = -renderingCamera.transform.position.z + target.position.z;

        // pixelsFromEdge.x is measured inward from the left or right edge, or rightward from the
        // centre. pixelsFromEdge.y is measured down from the top or centre, or up from the bottom.
        // For example, UpperRight with (20,10) on an 800x600 screen gives the screen point
        // (780,590).
        switch (position) {
        case ScreenPosition.UpperLeft:
            NewPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zDistance));
            break;
                case ScreenPosition.UpperMiddle:
                    // Screen.width / 2 is integer division, so a width of 801 gives 400.
                    NewPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zDistance));
            break;
                case ScreenPosition.UpperRight:
                    NewPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zDistance));
            break;
                case ScreenPosition.Left:
                    NewPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zDistance));
            break;
                case ScreenPosition.Middle:
                    NewPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zDistance));
            break;
                case ScreenPosition.Right:
                    NewPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zDistance));
            break;        
                case ScreenPosition.LowerLeft:
                    NewPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, zDistance));
            break;
                case ScreenPosition.LowerMiddle:
                    NewPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, zDistance));
            break;
        case ScreenPosition.LowerRight:
            NewPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, zDistance));
            break;
        }
		// Only position changes; rotation and scale stay as they were. A value outside the enum
		// leaves NewPos at Vector3.zero.
		target.transform.position = NewPos;
	}
}
