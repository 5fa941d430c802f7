/*
 * Sets the alpha of every material on each target renderer to Alpha, scaled by
 * AlphaMultiplier.Param when a multiplier is assigned.
 */
using UnityEngine;

public class axAnimateAlpha : axAnimate<Renderer>
{		
	public axParamFloat AlphaMultiplier;
	public float Alpha = 1;
	
	protected override void applyParameters(Renderer r)
	{		
		if (r != null) {
			for (int i = 0; i < r.materials.Length; ++i)
				com.surf.setAlpha(r.materials[i], Alpha * ((AlphaMultiplier == null) ? 1 : AlphaMultiplier.Param));
		}
	}

	protected override Renderer getObject(Transform t)
	{
		return t.GetComponent<Renderer>();
	}
}
