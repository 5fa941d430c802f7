/*
 * Restarts the game after the dialog hides, shatters the button and also hides the tiles dialog.
 */
using UnityEngine;

public class ButtonRestart : ButtonExplodeable 
{
	public void show()
	{
		play("Show");
		resetExplosion();
	}
	
	public void hide()
	{
		// Skips the hide animation once the button has shattered.
		if(!exploded())
			play("Hide");
	}
	
	protected override void action()
	{	
		dialog().hide(null, ()=>{SGame.start(true);});
		explode();
		SGame.go.dialog.Tiles.hide(null, null);
	}
}
