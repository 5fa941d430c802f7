/*
 * Mini button that forwards its dialog to the settings dialog.
 */
using UnityEngine;

public class ButtonSettings : ButtonMini 
{
	protected override void action()
	{
		base.action();
		dialog().forward(SGame.go.dialog.Settings);
	}
}
