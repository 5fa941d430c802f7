/*
 * Fades the alpha of this object's renderer material over a set time. show and hide set the
 * starting alpha and start a countdown. Update turns the elapsed time into an alpha value and runs
 * the optional action once time is up.
 */
using UnityEngine;

public class axFader : axMono
{
	bool FadeOut = false;
	float Duration = 0;
	float TimeLeft = 0;
	com.Action PostFadeAction = null;
	
	/// <summary>
	/// 'hide' starts fully opaque and passes FadeOut = true, so alpha goes from 1 down to 0.
	/// </summary>
	public void hide(float duration, com.Action action = null)
	{
		setAlpha(1);
		fade(true, duration, action);
	}
	
	public void show(float duration, com.Action action = null)
	{
		setAlpha(0);
		fade(false, duration, action);
	}

	public void showOpaque()
	{
		setAlpha(1);
		gameObject.SetActive(true);
		// Zeroing TimeLeft stops any running fade.
		TimeLeft = 0;
	}

	void fade(bool doFadeOut, float duration, com.Action action)
	{
		FadeOut = doFadeOut;
		gameObject.SetActive(true);
		Duration = duration;
		// A duration of 0 leaves Update idle, so the starting alpha stays and the action does not
		// run.
		TimeLeft = duration;
		PostFadeAction = action;
	}

	void fadeComplete()
	{
		if (PostFadeAction != null)
			PostFadeAction();
	}
	
	void setAlpha(float alpha)
	{
		Renderer r = GetComponent<Renderer>();
		r.material.color = new Color(r.material.color.r, r.material.color.g, r.material.color.b, alpha);
	}

	void Update() 
	{
		if (TimeLeft > 0) {
			TimeLeft -= com.time.td();      
			
			if (TimeLeft <= 0)
			{
				TimeLeft = 0;
				// The action runs on the frame time runs out, before that frame's final alpha is
				// applied.
				fadeComplete();
			}
			
			float alpha = 0;
			if (FadeOut)
				alpha = 1 - com.inter.linear(Duration - TimeLeft, 0, 1, Duration);
			else
				alpha = com.inter.linear(Duration - TimeLeft, 0, 1, Duration);

			// Reaching zero alpha deactivates the object instead of setting the alpha.
			if (alpha <= 0) {
				gameObject.SetActive(false);
			} else {
				setAlpha(alpha);
			}
		}
	}
	
}
