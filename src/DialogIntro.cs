using UnityEngine;

/// <summary>
/// The main menu, with the intro music track.
/// </summary>
public class DialogIntro : axUIDialog
{
    public ButtonPlay ButtonPlay;
    public ButtonInventory ButtonInventory;
    public ButtonSettings ButtonSettings;
    public ButtonStats ButtonStats;
    public ButtonCM ButtonCM;

    protected override void onShow()
    {
        ButtonPlay.show();
        ButtonInventory.show();
        ButtonSettings.play("Show");
        ButtonStats.play("Show");
        ButtonCM.play("Show");

        // The track keeps playing across menus; only a new clip restarts it.
        axAudioSource track = SCom.go.aud.Track;
        if (track.clip() != SCom.go.tracks.Intro)
        {
            track.setClip(SCom.go.tracks.Intro);
            track.play();
        }
        track.setVolume(1.0f, 1.0f);
    }

    protected override void onHide()
    {
        ButtonPlay.hide();
        ButtonInventory.hide();
        ButtonSettings.play("Hide");
        ButtonStats.play("Hide");
        ButtonCM.play("Hide");
    }
}
