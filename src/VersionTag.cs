/*
 * Writes Application.version into Tag whenever the UI updates.
 */
using static com;
using UnityEngine;

public class VersionTag : axUIWidget 
{
    public TextMesh Tag;

    public override void updateUI()
    {
        Tag.text = Application.version;
    }
}
