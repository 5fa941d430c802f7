/*
 * Forces the track to use the chosen sequence, then switches to the intro dialog.
 */
using UnityEngine;

[SelectionBase]
public class ButtonSequence : axUIButton 
{
	public GSequence      Sequence;
	
	protected override void action()
	{
		SGame.go.world.Generator.Track.overrideSequence(Sequence);
		dialog().switchTo(SGame.go.dialog.Intro);
		Debug.Log(Sequence);
	}
}
