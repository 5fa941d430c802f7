/*
 * A starfield star that explosions can knock aside and that then eases back to its rest position.
 * explodeShift moves it in world space and sets a smoothing time of affect / Resilience. Each
 * process step SmoothDamps the local position back toward LastPosition while the star is inside
 * its Starfield2D, and removes the star from the field once it leaves. initialize must run before
 * process, because process uses ParentField.
 */
using UnityEngine;

public class Star : Proto
{
    public Star()
    {
    }
    public Transform Body;
    /// <summary>
    /// Resilience divides the smoothing time: affect 2 with Resilience 4 gives 0.5, so the star
    /// returns faster.
    /// </summary>
    public float    Resilience = 1.0f;
    public bool     Explodable = true;
	// Implementation.
    private Starfield2D ParentField;
	private Vector3 LastPosition = Vector3.zero;
	private Vector3 SmoothDampVelocity = Vector3.zero;
    private float SmoothDampTime = 0.0f;
    private bool Transformed = false;
    // Access.
    public void initialize(Starfield2D field)
    {
        ParentField = field;
    }
    public void explodeShift(Vector3 offset, float affect)
    {
        if (Explodable)
        {
            // A star still drifting back keeps the place it drifts back to.
            if (!Transformed)
                LastPosition = transform.localPosition;
            Transformed = true;
            // The offset is applied in world space, while the rest position it returns to is
            // local.
            transform.position += offset;
            // Zeroing the velocity makes each return start from rest, even when a star is hit
            // again mid-return.
            SmoothDampVelocity = Vector3.zero;
            SmoothDampTime = affect / Resilience;
        }
    }
    public virtual Vector3 position()
    {
        return transform.position;
    }
    public virtual void scale(float s)
    {
        Body.localScale = new Vector3(s, s, s);
    }
    public virtual void scale(float sx, float sy, float sz = 1)
    {
        Body.localScale = new Vector3(sx, sy, sz);
    }
    public virtual Rect rect()
    {
        return new Rect(transform.position.x, transform.position.y, 0, 0);
    }
    // Unit.
    public override void begin()
    {
        Transformed = false;
        // begin makes the current local position the rest position.
        LastPosition = transform.localPosition;
		SmoothDampVelocity = Vector3.zero;
        SmoothDampTime = 0.0f;
    }
    public override void process()
    {
        // If star is currently within parent field...
        if (ParentField.contains(this))
        {
            // .. and if star was shifted by explosion...
            if (Transformed)
            {
                // .. and if star is not yet at it's original position...
                if (transform.localPosition != LastPosition)
                {
                    // .. then smoothly move towards original position.
                    transform.localPosition = Vector3.SmoothDamp(transform.localPosition,
                                                                 LastPosition,
                                                                 ref SmoothDampVelocity,
                                                                 SmoothDampTime,
                                                                 float.PositiveInfinity,
                                                                 com.time.td());
                }
                else
                {
                    // Unity's Vector3 equality is approximate, so the flag clears once the star is
                    // close enough to its rest position.
                    Transformed = false;
                }
            }
        }
        else
        {
            // No return movement is applied on the step the star is removed.
            ParentField.removeStar(this);
        }
    }
}
