/*
 * Opens the restore dialog only when the internet is reachable and the store is loaded; otherwise
 * it shows an error.
 */
using UnityEngine;

public class ButtonRestorePurchases : SettingsFlipButton
{
	// Methods
	protected override void buttonAction()
	{
		if (!App.internetPresent())
			SGame.go.dialog.Settings.showError("No Internet connection!");
		else if (!IAPStore.loaded())
			SGame.go.dialog.Settings.showError("Store not loaded");
		else
			dialog().forward(SGame.go.dialog.Restore); 
	}
}
