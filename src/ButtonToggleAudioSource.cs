/*
 * Toggles mute on an assigned audio source; the label shows a mute marker followed by the caption.
 */
using UnityEngine;

public class ButtonToggleAudioSource : axUIButton 
{
	public axAudioSource Source;
	public string		 Caption;
	public TextMesh		 Text;
	
	protected override void action()
	{
		if (Source)
			Source.mute(!Source.muted());
	}
	
	public override void updateUI()
	{
		// The prefix is an underscore when the source is muted and X when it is playing.
		if (Source)
			Text.text = (Source.muted() ? "_" : "X") + " " + Caption;
	}
}
