/*
 * Settings toggle that reads and flips sound-effect mute through App, then shows a status message.
 */
using UnityEngine;

public class ButtonToggleSounds : SettingsFlipToggleButton
{
	// Methods
	//
	protected override bool getState()
	{
		return App.soundsEnabled();
	}
	
	protected override void setState(bool state)
	{
		App.enableSounds(state);
		SGame.go.dialog.Settings.showInfo(state ? "SFX On" : "SFX Off");
	}
}
