/*
 * Hides its dialog, then ends the current game once the hide finishes.
 */
using UnityEngine;

public class ButtonHome : axUIButton 
{
	protected override void action()
	{
		dialog().hide(null, ()=>{ SGame.end(false, 0.0f); });
	}
}
