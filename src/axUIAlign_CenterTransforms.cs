/*
 * On each widget update, sets this object's world X to minus half the X span of the positions of
 * its transform and its children, plus OffsetX.
 */
using static com;
using UnityEngine;

public class axUIAlign_CenterTransforms : axUIWidget
{
    public float OffsetX;    

    protected override void processWidget() 
    {
        float minx = 0f, maxx = 0f;
        getBoundsX(ref minx, ref maxx);

        // For example, positions spanning x -1 to 3 give -(4 / 2) + OffsetX = -2 + OffsetX.
        transform.position = new Vector3(-((maxx - minx) / 2f) + OffsetX, 
                                          transform.position.y, 
                                          transform.position.z);
    }

    private void getBoundsX(ref float minx, ref float maxx) 
    {
        // GetComponentsInChildren also returns this object's own transform, so its position counts
        // toward the span.
        Transform[] children = GetComponentsInChildren<Transform>();

        if (children.Length > 0)
        {
            minx = children[0].position.x;
            maxx = children[0].position.x;

            for (int i = 1; i < children.Length; i++)
            {
                if (children[i].position.x < minx) minx = children[i].position.x;
                if (children[i].position.x > maxx) maxx = children[i].position.x;
            }
        }
    }
}
