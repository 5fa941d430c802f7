/*
 * Settings button that runs the subclass's buttonAction on each flip, then flips back to its
 * active shape; hide flips to no shape at all.
 */
using UnityEngine;

public class SettingsFlipButton : FlipButton
{
	// Members
	public axShape            ShapeActive;
	
	// Methods
	virtual protected void buttonAction() { }

	public void show()
	{
		flipTo(ShapeActive, Flip.Left);
	}

	public void hide()
	{
		flipTo(null, Flip.Left);
	}
	
	/// <summary>
	/// Sealed so every subclass goes through buttonAction, and the flip always ends on the active
	/// shape.
	/// </summary>
	public sealed override com.Action flipAction()
	{
	 	buttonAction();
		show();
		
		return null;
	}
	
	public override void updateUI()
	{
	}
}
