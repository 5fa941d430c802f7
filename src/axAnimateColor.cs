/*
 * Sets one material of each target renderer, chosen by MaterialIndex, to Color, with its alpha
 * scaled by AlphaMultiplier.Param when a multiplier is assigned.
 */
using UnityEngine;

public class axAnimateColor : axAnimate<Renderer>
{		
	public axParamFloat AlphaMultiplier;
	public int MaterialIndex = 0;
	public Color Color = new Color(1, 1, 1, 1);

	protected override void applyParameters(Renderer r)
	{		
		if (r != null) {
			Material m = r.materials[MaterialIndex];

			if (m != null)
				m.color = new Color(Color.r, Color.g, Color.b, Color.a * ((AlphaMultiplier == null) ? 1 : AlphaMultiplier.Param));
		}
	}

	protected override Renderer getObject(Transform t)
	{
		return t.GetComponent<Renderer>();
	}
}
