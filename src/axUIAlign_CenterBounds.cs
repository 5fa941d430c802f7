/*
 * On each widget update, shifts X using the bounds of the Single renderer, or this object's
 * combined bounds when Single is unset.
 */
using static com;
using UnityEngine;

public class axUIAlign_CenterBounds : axUIWidget
{
    public Renderer Single;
    public float OffsetX;

    protected override void processWidget()
    {
        Transform T = Single ? Single.gameObject.transform : transform;
        Bounds B;

        if (Single) B = Single.bounds;
        else B = go.getBounds(gameObject);

        // For example, extents of 1.5, max.x of 4 and a position of 3 give 1.5 - (4 - 3) + OffsetX
        // = 0.5 + OffsetX.
        T.position = new Vector3(
            B.extents.x - (B.max.x - T.position.x) + OffsetX, 
            T.position.y, 
            T.position.z);
    }
}
