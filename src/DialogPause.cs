using UnityEngine;

/// <summary>
/// Shown by ButtonPause, which unpauses the game once it is hidden.
/// </summary>
public class DialogPause : axUIDialog
{
    public ButtonResume ButtonResume;

    protected override void onShow()
    {
        ButtonResume.show();
    }

    protected override void onHide()
    {
        ButtonResume.hide();
    }
}
