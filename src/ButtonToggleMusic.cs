/*
 * Settings toggle that reads and flips music mute through App, then shows a status message.
 */
using UnityEngine;

public class ButtonToggleMusic : SettingsFlipToggleButton
{
	// Methods
	//
	protected override bool getState()
	{
		return App.musicEnabled();
	}
	
	protected override void setState(bool state)
	{
		App.enableMusic(state);
		SGame.go.dialog.Settings.showInfo(state ? "Music On" : "Music Off");
	}
}
