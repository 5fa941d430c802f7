using UnityEngine;

/// <summary>
/// The On state means the tutorial will play, so it stores the inverse of tutorialPlayed.
/// </summary>
public class ButtonResetTutorial : SettingsFlipToggleButton
{
	// Methods
	//
	protected override bool getState()
	{
		return !App.tutorialPlayed();
	}
	
	protected override void setState(bool state)
	{
		App.setTutorialPlayed(!state);
		
		if (state == true)
			App.setInventoryBonusDialogUsed(false);			// Allows dialog to show next time user is in game

		SGame.go.dialog.Settings.showInfo(state ? "Tutorial On" : "Tutorial Off");
	}
}
