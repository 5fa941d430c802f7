/*
 * Sets a TextMesh label's text and, when enabled, fits an optional child named Background behind
 * it.
 */
using UnityEngine;

public class axDebugLabel : axMono {
	TextMesh tm;
	Renderer tmRenderer;

	GameObject Background;
	public bool UseBackground = true;
	public float BackgroundPadding = 0.2f;

	public axDebugLabel() {

	}

	public void setText(string text) {
		tm.text = text;
		textUpdated();
	}

	void textUpdated() {
		if (UseBackground)
			resizeBackground();
	}

	void resizeBackground() {
		if (Background!=null) {
			// Uses the text renderer's world bounds and keeps the background's own Z, so its depth
			// relative to the text stays put.
			Background.transform.position = new Vector3(tmRenderer.bounds.center.x, tmRenderer.bounds.center.y, Background.transform.position.z);
			Background.transform.localScale = new Vector3(tmRenderer.bounds.size.x + BackgroundPadding, tmRenderer.bounds.size.y + BackgroundPadding, Background.transform.localScale.z);
		}
	}

	// Use this for initialization
	void Awake () {
		// Cached here, so setText must not be called before Awake.
		tm = GetComponent<TextMesh>();
		tmRenderer = GetComponent<Renderer>();

		Transform background = transform.FindChild("Background");
		Background = background!=null ? background.gameObject : null;
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
