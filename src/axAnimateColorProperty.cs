/*
 * Writes Color into the shader property named PropertyName on the material at MaterialIndex of
 * each target renderer, with no alpha scaling.
 */
using UnityEngine;

public class axAnimateColorProperty : axAnimate<Renderer>
{
	public int MaterialIndex = 0;
	public Color Color = new Color(1, 1, 1, 1);
	public string PropertyName = "_Color";

	protected override void applyParameters(Renderer r)
	{		
		if (r != null) {
			Material m = r.materials[MaterialIndex];

			if (m != null)
				m.SetColor(PropertyName, Color);
		}
	}

	protected override Renderer getObject(Transform t)
	{
		return t.GetComponent<Renderer>();
	}
}
