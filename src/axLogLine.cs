/*
 * Wraps one TextMesh log line. axLog sets its text, size and color, and stacks lines by getHeight,
 * which is the renderer's world-space bounds height.
 */
using UnityEngine;

public class axLogLine : axMono {
	TextMesh Text;
	Renderer render;

	public axLogLine() {
	}

	void Awake () {
		Text = GetComponent<TextMesh>();
		render = GetComponent<Renderer>();
	}

	void Start () {
	}

	void Update () {
	}
        
	public void setFontSize(float size) {
		Text.characterSize = size;
	}
        
	public void setText(string text) {
		Text.text = text;
	}
        
	public void setColor(Color32 color) {
		Text.color = color;
	}

	public float getHeight() {
		return render.bounds.size.y;
	}
}
