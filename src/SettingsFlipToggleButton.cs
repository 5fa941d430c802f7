/*
 * Settings toggle that inverts a state through the subclass's getState and setState, saves all app
 * settings, then flips to the shape that matches the new state.
 */
using UnityEngine;

public class SettingsFlipToggleButton : FlipButton
{
	// Members
	public axShape            ShapeActive;
	public axShape            ShapeInactive;
	
	// Methods
	virtual protected bool getState() { return false; } 
	virtual protected void setState(bool state) { } 
	
	public sealed override com.Action flipAction()
	{
	 	setState(!getState());
		// Saving runs after setState, so the file picks up the new value; saveSettings also
		// records the current mute states.
		App.saveSettings();
		show();
		
		return null;
	}
	
	public void show()
	{
		// getState is read again here, after setState, so the shape shows the updated value.
		if (getState())      
			flipTo(ShapeActive,   Flip.Left);
		else
			flipTo(ShapeInactive, Flip.Left);          
	}
	
	public void hide()
	{
		flipTo(null, Flip.Left);
	}
	
	public override void updateUI()
	{
	}
}
