using UnityEngine;

public class ButtonStats : ButtonMini 
{
	protected override void action()
	{
		base.action();
		droid.gp.reconnect();
		// Leaderboard display relies on the reconnect issued just before.
		droid.gp.showLongestFlightLeaderboard();	// Stats screen appears when the call back is returned.
	}
}
