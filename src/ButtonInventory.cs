/*
 * Animated inventory button whose child elements flash in random highlight colors. show plays
 * every element with one shared color. While the widget is live, a countdown fires single sparks
 * at random intervals. Pressing it forwards to the inventory dialog, turns on and fills the
 * starfields, triggers an explosion at a marker and hides the button root.
 */
using UnityEngine;

public class ButtonInventory : ButtonAnimated 
{
	// Inspector
	public RandomFloat     DelayDuration;
	public float 		   ElementAnimDuration 	    = 1.0f;
	public RandomFloat     SparksInterval;
	public Color[]	 	   HighlightColors;
	public Transform 	   Root;
	public Transform 	   ExplosionPosition;
	public Explosion       Explosion;
	
	// Members
	private InventoryButtonElement[] Elements;
	/// <summary>
	/// Seconds left until the next spark. It starts at zero, so the first live update sparks at
	/// once; after that it counts down by the frame time.
	/// </summary>
	private float 					IntervalTime;
	
	public void show()
	{
		Root.gameObject.SetActive(true);
		play("Show",null);
		
		Color color = randomHighlightColor();
		// Every element gets the same color, but DelayDuration.Val is read separately for each
		// element.
		foreach(InventoryButtonElement e in Elements)
			e.play(DelayDuration.Val, ElementAnimDuration, color);
	}
	
	public void hide()
	{
		play("Hide", null);
	}
	
	private void randomSpark()
	{
		// The int form of Random.Range excludes its maximum, so the index stays within 0 to Length
		// - 1.
		Elements[Random.Range(0, Elements.Length)].play(0.0f, ElementAnimDuration, randomHighlightColor());
	}
	
	private Color randomHighlightColor()
	{
		return HighlightColors[Random.Range(0, HighlightColors.Length)];
	}
	
	protected override void action()
	{
		dialog().forward(SGame.go.dialog.Inventory, null, null);
		
		SGame.go.world.Starfields.gameObject.SetActive(true);
		SGame.go.world.Starfields.fill();
		SGame.world.explode(Explosion, 1.0f, ExplosionPosition.position);
		Root.gameObject.SetActive(false);
	}
	
	protected override void constructWidget()
	{
		base.constructWidget();
		
		Elements = GetComponentsInChildren<InventoryButtonElement>(true);
	}
	
	protected override void processLiveWidget()
	{
		base.processLiveWidget();
		
		
		if (IntervalTime <= 0.0f)
		{
			IntervalTime = SparksInterval.Val;
			randomSpark();
		}
		else
			IntervalTime -= com.time.td();
	}
}
