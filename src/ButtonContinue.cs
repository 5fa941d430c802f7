/*
 * Continue button that resumes the current flight and spends one continue, either directly or
 * after a rewarded video ad when useAd(true) was called.
 */
using UnityEngine;


public class ButtonContinue : ButtonPlay 
{
	private bool DoUseAd = false;

	protected override void action()
	{
		if (DoUseAd)
		{
			// The first two callbacks both continue the flight; only the third one escapes the
			// dialog instead.
			SCom.ads.showRewardedVideoAd(doContinue, doContinue, doEscape);
		}
		else
			doContinue();
	}
	
	public void useAd(bool doUse)
	{
		DoUseAd = doUse;
	}
	
	private void doContinue()
	{
		App.setContinuesLeft(App.continuesLeft() - 1);
		dialog().hide(null, ()=>{SGame.start(false);});
		SGame.go.dialog.Tiles.hide(null, null);
		explode();
	}
	
	private void doEscape()
	{
		dialog().escape();
	}
}
