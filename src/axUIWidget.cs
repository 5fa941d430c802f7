using UnityEngine;

/// <summary>
/// Base of the UI parts: constructWidget() at Awake, processWidget() every frame, processLiveWidget()
/// every frame while live (its dialog shown and not hiding, or no dialog). axUIManager hands it the
/// held touches and the keys while it is live.
/// </summary>
public class axUIWidget : axMono {
	protected virtual void constructWidget() { }
	protected virtual void processWidget() { }
	protected virtual void processLiveWidget() { }

	/// <summary>
	/// Refreshes what the widget shows; its dialog calls it when it shows.
	/// </summary>
	public virtual void updateUI() { }

	/// <summary>
	/// The held touch was released.
	/// </summary>
	public virtual void untouchHandler() { }

	/// <summary>
	/// A touch not taken by a button: false on the frame it begins, true while it is held.
	/// </summary>
	public virtual void stickyTouchHandler(bool stickyTouch) { }

	public virtual void keyDownHandler(KeyCode k) { }
	public virtual void keyUpHandler(KeyCode k) { }

	/// <summary>
	/// A key down: false on the frame it goes down, true while it is held.
	/// </summary>
	public virtual void stickyKeyDownHandler(KeyCode k, bool stickyKey) { }

	/// <summary>
	/// The dialog this widget belongs to (itself for a dialog), or null.
	/// </summary>
	public axUIDialog dialog() {
		return GetComponentInParent<axUIDialog>();
	}

	internal bool live() {
		axUIDialog d = dialog();
		return d == null || d.ready();
	}

	void Awake() {
		constructWidget();
	}

	void Update() {
		processWidget();
		if (live())
			processLiveWidget();
	}
}
