/*
 * Shows the four option buttons with an empty message line and hides them again. showInfo and
 * showError both write the message and log it, and showError also plays the error sound.
 */
using UnityEngine;

/// <summary>
/// Audio and tutorial toggles, restore purchases, and a message line.
/// </summary>
public class DialogSettings : axUIDialog
{
    public ButtonToggleMusic ButtonToggleMusic;
    public ButtonToggleSounds ButtonToggleSounds;
    public ButtonResetTutorial ButtonResetTutorial;
    public ButtonRestorePurchases ButtonRestorePurchases;
    public TextMesh Message;

    public void showInfo(string text)
    {
        showMessage(text);
    }

    public void showError(string text)
    {
        showMessage(text);
        SCom.go.sound.ActionError.play();
    }

    void showMessage(string text)
    {
        Message.text = text;
        Debug.Log("Settings: " + text);
    }

    protected override void onShow()
    {
        // Cleared on each show, so a message from an earlier opening is not still there.
        Message.text = string.Empty;
        ButtonToggleMusic.show();
        ButtonToggleSounds.show();
        ButtonResetTutorial.show();
        ButtonRestorePurchases.show();
    }

    protected override void onHide()
    {
        ButtonToggleMusic.hide();
        ButtonToggleSounds.hide();
        ButtonResetTutorial.hide();
        ButtonRestorePurchases.hide();
    }
}
