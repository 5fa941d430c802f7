/*
 * A radio group of page indicators rebuilt from a page count. setup removes the existing children,
 * instantiates one indicator per page spaced DistanceBetweenIndicators apart along world X from
 * the group's position, connects each to the group, and then collects the buttons.
 */
using UnityEngine;

public class PageIndicatorGroup : FlipButtonRadioGroup
{
    public FlipRadioButton PageIndicatorPrefab;
    public float DistanceBetweenIndicators;

    public void setup(int numPages)
    {
        clear();
        createIndicators(numPages);
        collectButtons();
    }

    private void clear()
    {
        com.go.clearGroup(transform);
    }

    private void createIndicators(int numPages)
    {
        for (int i = 0; i < numPages; i++)
        {
            // For example, a spacing of 0.5 places index 2 at the group's x + 1.0.
            FlipRadioButton newIndicator = com.go.instantiate<FlipRadioButton>(PageIndicatorPrefab.gameObject,
                new Vector3(transform.position.x + i * DistanceBetweenIndicators, transform.position.y, transform.position.z));

            newIndicator.transform.parent = transform;
            newIndicator.connectToRadioGroup();
        }
    }

    private void Awake()
    {
    }
}
