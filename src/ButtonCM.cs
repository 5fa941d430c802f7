/*
 * Mini button that opens a fixed web page in the system browser.
 */
using UnityEngine;

public class ButtonCM : ButtonMini 
{
	protected override void action()
	{
		Application.OpenURL("http://games.example/other-games/");
	}
}
