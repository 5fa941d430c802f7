/*
 * Collects child renderers once in Awake and sets alpha through com.surf.setAlpha on each
 * renderer's non-null material.
 */
using UnityEngine;

public class axShape : axMono {

	Renderer[] Renderers;
	
	public void setAlpha (float a) {
		for (int i = 0; i < Renderers.Length; i++) {
			if (Renderers[i].material != null)
				com.surf.setAlpha (Renderers[i].material, a);
		}
	}
	
	void Awake () {
		Renderers = gameObject.GetComponentsInChildren<Renderer>();
	}
}
