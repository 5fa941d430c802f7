/*
 * A marker that moves to a target transform and fades in or out. show either tweens the position
 * over MoveDuration when Smooth is set and the shape is visible, or snaps to the target. hide
 * fades alpha to 0, and the alpha tween's completion deactivates the shape. The tweens are built
 * in Awake and stepped in Update, and the Z coordinate is handled apart from the X/Y motion.
 */
using static axI;
using UnityEngine;

public class SelectionMarker : axMono
{
    public Transform Shape;
    public bool Smooth;
    public float ShowDuration;
    public float HideDuration;
    public float MoveDuration;
    private Transform TargetTransform;

    /// <summary>
    /// Only Z is used: resetPositionZ restores the Z captured in Awake.
    /// </summary>
    private Vector3 InitialPosition;
    private LerpFloat IAlpha;
    private LerpVector3Position IPosition;

    public void show(Transform t)
    {
        if (Smooth)
            showSmooth(t);
        else
            showWithSnap(t);
    }

    public void hide()
    {
        resetPositionZ();
        IAlpha.go(0f, HideDuration);
    }

    // ========================================================================================
    // PRIVATE METHODS
    // ========================================================================================

    private void showSmooth(Transform t)
    {
        TargetTransform = t;
        // A visible marker glides to the new target. A hidden one jumps there with zero duration
        // before it is activated, so it does not slide in from its old spot.
        if (Shape.gameObject.activeSelf)
        {
            resetPositionZ();
            IPosition.go(TargetTransform.position, MoveDuration);
        }
        else
        {
            IPosition.go(TargetTransform.position, 0f);
            Shape.gameObject.SetActive(true);
        }
        IAlpha.go(1f, ShowDuration);
    }

    private void showWithSnap(Transform t)
    {
        transform.position = t.position;
        // Snap mode restarts the fade from 0 on each call.
        IAlpha.go(0f, 1f, ShowDuration);
        if (!Shape.gameObject.activeSelf)
            Shape.gameObject.SetActive(true);
    }

    private void resetPositionZ()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, InitialPosition.z);
    }

    //--------------------------------------------------------------------------------
    //  MONOBEHAVIOUR
    //--------------------------------------------------------------------------------

    private void Awake() 
    {
        InitialPosition = transform.position;

        IAlpha = new LerpFloat(
            (v) => com.surf.setAlpha(Shape.gameObject, v),
            () => {return IAlpha.current();}, 
            (v) => 
            {
                // The shape deactivates only when a fade ends at exactly 0, so a finished fade-in
                // leaves it active.
                if (v == 0f)
                    Shape.gameObject.SetActive(false);
            });

        // The tween moves only X and Y and keeps the current Z. On completion, the target's exact
        // position, Z included, is applied.
        IPosition = new LerpVector3Position(
            (v) => { transform.position = new Vector3(v.x, v.y, transform.position.z); }, 
            () => {return transform.position;}, 
            (v) => { transform.position = TargetTransform.position; });
    }

    private void Update()
    {
        IAlpha   .process();
        IPosition.process();
    }
}
