using UnityEngine;

/// <summary>
/// Shows a copy of the current sequence's marker.
/// </summary>
public class SequenceIndicator : axUIWidget
{
    public Transform MarkerRoot;

    public void switchTo(Proto marker)
    {
        resetUI();
        if (marker)
        {
            Transform t = com.go.instantiate(marker.gameObject, MarkerRoot.position).transform;
            t.parent = MarkerRoot;
            t.localScale = Vector3.one;
        }
    }

    public void resetUI()
    {
        com.go.clearGroup(MarkerRoot);
    }
}
