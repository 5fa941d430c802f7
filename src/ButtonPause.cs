/*
 * Pauses the game and shows the pause dialog, which unpauses when it closes; the same happens when
 * the app returns from the background.
 */
using UnityEngine;

public class ButtonPause : axUIButton 
{
	private void pause()
	{
		if (!SGame.paused())
		{
			SGame.pause(true);
			SGame.go.dialog.Pause.show(null, null, ()=> { SGame.pause(false); });
		}
		else
			Debug.LogWarning("Improbable: Game is already paused!");
	}
	
	protected override void action()
	{
		pause();
	}
	
	/// <summary>
	/// A false pauseStatus means the app has just resumed, so the game is paused to wait for the
	/// player.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
			pause();
	}
}
