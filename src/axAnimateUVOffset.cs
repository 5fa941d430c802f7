/*
 * Scrolls a renderer's main texture offset by each speed times com.time.td() per call, with an
 * optional multiplier applied to both speeds.
 */
using UnityEngine;

public class axAnimateUVOffset : axAnimate<Renderer> {

	public float SpeedU;
	public float SpeedV;
	public int MaterialIndex;
	public axParamFloat SpeedMultiplier;

	protected override void applyParameters (Renderer r)
	{
		if (r != null)
		{
			if (SpeedMultiplier == null) {
				// Renderer.material gives this renderer its own material copy, so other renderers
				// sharing the material are not scrolled.
				offsetTexture(r.material, SpeedU, SpeedV);
			}
			else {
				offsetTexture(r.material, SpeedU * SpeedMultiplier.Param, SpeedV * SpeedMultiplier.Param);
			}
		}
	}
	
	protected override Renderer getObject (Transform t) {
		return t.GetComponent<Renderer>();
	}
	
	void offsetTexture(Material material, float speedU, float speedV) {
		Vector2 offset = material.mainTextureOffset;
		offset += new Vector2(com.time.td () * speedU, com.time.td () * speedV);
		// Subtracting the floor wraps each component into [0, 1): 1.2 becomes 0.2 and -0.1 becomes
		// 0.9.
		offset = new Vector2(offset.x - Mathf.Floor(offset.x), offset.y - Mathf.Floor(offset.y));
		material.mainTextureOffset = offset;
	}
	
}
