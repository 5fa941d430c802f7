/*
 * Sets a TextMesh's colour and scales its alpha by the optional multiplier; a missing TextMesh is
 * skipped.
 */
using UnityEngine;

public class axAnimateTextColor : axAnimate<TextMesh> {
	
	public Color Color = new Color(1, 1, 1, 1);
	public axParamFloat AlphaMultiplier;
	
	protected override void applyParameters (TextMesh tm) {
		// An alpha of 0.8 with Param 0.5 gives 0.4; without a multiplier it stays 0.8.
		if (tm != null)
			tm.color = new Color(
				Color.r, Color.g, Color.b,
				Color.a * (AlphaMultiplier == null ? 1f : AlphaMultiplier.Param));
	}
	
	protected override TextMesh getObject (Transform t)
	{
		return t.GetComponent<TextMesh>();
	}
}
