/*
 * Play button that starts a new game after its dialog hides and shatters itself. Until the
 * tutorial has been played, it also shows a highlight and passes an extra callback to its show
 * animation.
 */
using UnityEngine;

public class ButtonPlay : ButtonExplodeable 
{
	public void show()
	{
		if (!App.tutorialPlayed())
		{
			play(null, 1.25f, ()=>{});
			
			if (ButtonHighlight)
				ButtonHighlight.show();
		}
		else
		{
			play(null, 1.25f);
			
			if (ButtonHighlight)
				ButtonHighlight.hide();
		}
		
		resetExplosion();
	}
	
	public void hide()
	{
		if (ButtonHighlight)
			ButtonHighlight.hide();
		
		// A shattered button has no mesh left to animate, so the hide animation is skipped.
		if(!exploded())
			play("Hide");
	}
	
	protected override void action()
	{
		dialog().hide(null, ()=>{SGame.start(true);});
		explode();
	}
}
