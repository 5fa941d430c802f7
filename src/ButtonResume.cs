/*
 * Closes the dialog and shatters the button without restarting the game.
 */
using UnityEngine;

public class ButtonResume : ButtonPlay 
{
	protected override void action()
	{
		dialog().hide();
		explode();
	}
}
