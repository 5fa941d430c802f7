using UnityEngine;

/// <summary>
/// The backdrop of the continue offer.
/// </summary>
public class DialogTiles : axUIDialog
{
    protected override void onShow()
    {
        SCom.go.sound.TilesIntroSound.play();
    }
}
