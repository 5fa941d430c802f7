/*
 * A base class for buttons that play a named clip on their Animation component and run an optional
 * callback once the clip stops playing. play stores the callback, and processLiveWidget polls each
 * frame until Anim.isPlaying turns false.
 */
using static com;
using UnityEngine;

public class ButtonAnimated : axUIButton 
{
	public Animation Anim;
	private Action PostAction;

	public void play(string clipName = null, Action postAction = null) { play(clipName, 1f, postAction); }

	public void play(string clipName, float speed, Action postAction = null) 
	{
		if (Anim) 
		{
            com.animation.playAtSpeed(Anim, clipName, speed);
			// A new play replaces any callback still pending from the previous clip.
			PostAction = postAction;
		}
		else
            Debug.LogWarning("Cannot play clip '" + clipName + "'. Animation component is not assigned.");
	}

	protected override void processLiveWidget()
	{
	    if (PostAction != null)
	    if (Anim)
	    if (!Anim.isPlaying)
	    {
	        PostAction();
	        PostAction = null;
	    }
	}
}
