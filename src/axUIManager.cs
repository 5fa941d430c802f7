using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's one input reader. Each frame it reads UnityEngine.Input: a touch that begins on a
/// button (a Collider2D on the button or under it, seen by an enabled camera) taps it, unless a
/// button is in a transition; any other touch goes to the live widgets as a held touch until it
/// is released; keys go to the live widgets' key handlers. Only the first touch is followed.
/// </summary>
public class axUIManager : axMono {
	static bool InputEnabled = true;
	static KeyCode[] Keys;

	bool Touching;

	public static void enableInput(bool doEnable) {
		InputEnabled = doEnable;
	}

	public static bool inputEnabled() {
		return InputEnabled;
	}

	/// <summary>
	/// Pixels per centimetre of the screen.
	/// </summary>
	public static float ppcm() {
		return Screen.dpi / 2.54f;
	}

	void Update() {
		if (!InputEnabled) {
			Touching = false;
			return;
		}
		processTouch();
		processKeys();
	}

	void processTouch() {
		Touch[] touches = Input.touches;
		if (touches.Length > 0 && touches[0].phase == TouchPhase.Began) {
			axUIButton button = buttonAt(touches[0].position);
			if (button) {
				Touching = false;
				if (!axUIButton.transitionRunning())
					button.tap();
			} else {
				Touching = true;
				foreach (axUIWidget w in liveWidgets())
					w.stickyTouchHandler(false);
			}
		} else if (Touching) {
			// Released: the touch ended, was cancelled or is gone.
			Touching = touches.Length > 0 && touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled;
			foreach (axUIWidget w in liveWidgets()) {
				if (Touching)
					w.stickyTouchHandler(true);
				else
					w.untouchHandler();
			}
		}
	}

	void processKeys() {
		if (Keys == null)
			Keys = (KeyCode[])System.Enum.GetValues(typeof(KeyCode));

		foreach (KeyCode k in Keys) {
			if (k == KeyCode.None)
				continue;
			bool down = Input.GetKeyDown(k);
			bool held = !down && Input.GetKey(k);
			bool up = Input.GetKeyUp(k);
			if (!down && !held && !up)
				continue;
			foreach (axUIWidget w in liveWidgets()) {
				if (down) {
					w.keyDownHandler(k);
					w.stickyKeyDownHandler(k, false);
				} else if (held) {
					w.stickyKeyDownHandler(k, true);
				}
				if (up)
					w.keyUpHandler(k);
			}
		}
	}

	/// <summary>
	/// The widgets live at this moment; a handler that shows another dialog does not pass the
	/// same input on to it.
	/// </summary>
	static List<axUIWidget> liveWidgets() {
		List<axUIWidget> live = new List<axUIWidget>();
		foreach (axUIWidget w in FindObjectsOfType<axUIWidget>())
			if (w.live())
				live.Add(w);
		return live;
	}

	/// <summary>
	/// The button under a screen point that takes a tap now, looking through the enabled cameras
	/// from the highest depth down.
	/// </summary>
	static axUIButton buttonAt(Vector2 screenPosition) {
		List<Camera> cams = new List<Camera>(Camera.allCameras);
		cams.Sort((a, b) => b.depth.CompareTo(a.depth));
		foreach (Camera cam in cams) {
			if (!cam.enabled || !cam.gameObject.activeInHierarchy)
				continue;
			Vector3 p = cam.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, 0));
			foreach (Collider2D c in Physics2D.OverlapPointAll(new Vector2(p.x, p.y))) {
				axUIButton button = c.GetComponentInParent<axUIButton>();
				if (button && button.gameObject.activeInHierarchy && button.live())
					return button;
			}
		}
		return null;
	}
}
