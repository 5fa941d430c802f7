using UnityEngine;

/// <summary>
/// A screen of the UI. show() activates it and plays its Animation clip "Show" (if it has one);
/// hide() plays "Hide" and deactivates it when that is over. Without a clip the step is over on
/// the next frame. Its buttons take taps and its widgets are live only while it is ready().
/// </summary>
public class axUIDialog : axUIWidget {
	axUIDialog From;
	axUIDialog Next;
	com.Action OnShown;
	com.Action OnHidden;
	com.Action HideOnHidden;

	bool Shown;
	bool Showing;
	bool Hiding;
	bool FrameWaited;

	protected virtual void onShow() { }
	protected virtual void onShowOver() { }
	protected virtual void onHide() { }
	protected virtual void onHideOver() { }

	/// <summary>
	/// Shows the dialog; from is the dialog it was opened from (escape() goes back to it), onShown
	/// runs when the show is over, onHidden when the dialog is hidden again.
	/// </summary>
	public void show(axUIDialog from, com.Action onShown, com.Action onHidden) {
		From = from;
		OnShown = onShown;
		OnHidden = onHidden;
		Next = null;
		HideOnHidden = null;
		Hiding = false;

		gameObject.SetActive(true);
		Shown = true;
		Showing = true;
		FrameWaited = false;

		foreach (axUIWidget w in GetComponentsInChildren<axUIWidget>())
			w.updateUI();
		onShow();
		playClip("Show");
	}

	public void hide() {
		hide(null, null);
	}

	/// <summary>
	/// Hides the dialog; when it is hidden this onHidden runs, or, without one, the onHidden given
	/// to show(); then next (if any) is shown.
	/// </summary>
	public void hide(axUIDialog next, com.Action onHidden) {
		// A show cut short is finished first, so that its callbacks are not lost.
		if (Showing)
			showOver();
		Next = next;
		HideOnHidden = onHidden;
		Shown = false;
		Showing = false;
		Hiding = true;
		FrameWaited = false;

		onHide();
		playClip("Hide");
	}

	/// <summary>
	/// Hides this one and shows next at the same time, with this one as next's from.
	/// </summary>
	public void forward(axUIDialog next) {
		forward(next, null, null);
	}

	/// <summary>
	/// As forward(next); onShown and onHidden are next's show callbacks.
	/// </summary>
	public void forward(axUIDialog next, com.Action onShown, com.Action onHidden) {
		hide();
		next.show(this, onShown, onHidden);
	}

	/// <summary>
	/// Hides this one, then shows next when this one is hidden.
	/// </summary>
	public void switchTo(axUIDialog next) {
		hide(next, null);
	}

	/// <summary>
	/// Goes back to the dialog this one was opened from (forward); without one it does nothing.
	/// The Escape key (Android's back) calls it.
	/// </summary>
	public virtual void escape() {
		if (From) {
			hide();
			From.show(From.From, null, null);
		}
	}

	/// <summary>
	/// Shown and not hiding.
	/// </summary>
	public bool ready() {
		return Shown;
	}

	public override void keyDownHandler(KeyCode k) {
		if (k == KeyCode.Escape)
			escape();
	}

	void playClip(string clip) {
		Animation anim = GetComponent<Animation>();
		if (anim && anim[clip] != null)
			anim.Play(clip);
	}

	bool clipOver(string clip) {
		Animation anim = GetComponent<Animation>();
		if (anim && anim[clip] != null)
			return !anim.IsPlaying(clip);
		// No clip: over on the next frame.
		if (FrameWaited)
			return true;
		FrameWaited = true;
		return false;
	}

	void showOver() {
		Showing = false;
		com.Action shown = OnShown;
		OnShown = null;
		onShowOver();
		if (shown != null)
			shown();
	}

	void LateUpdate() {
		if (Showing) {
			if (clipOver("Show"))
				showOver();
		} else if (Hiding) {
			if (clipOver("Hide")) {
				Hiding = false;
				com.Action hidden = OnHidden;
				com.Action hideHidden = HideOnHidden;
				axUIDialog next = Next;
				OnHidden = null;
				HideOnHidden = null;
				Next = null;
				onHideOver();
				gameObject.SetActive(false);
				if (hideHidden != null)
					hideHidden();
				else if (hidden != null)
					hidden();
				if (next)
					next.show(null, null, null);
			}
		}
	}
}
