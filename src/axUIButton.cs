using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tappable widget: axUIManager calls action() when it is tapped (its BoxCollider2D under the
/// touch) while input is enabled, no button is in a transition and its dialog, if any, is ready.
/// </summary>
public class axUIButton : axUIWidget {
	static readonly HashSet<axUIButton> InTransition = new HashSet<axUIButton>();

	protected virtual void action() { }

	/// <summary>
	/// While a button is in a transition (and active) no button takes taps.
	/// </summary>
	protected void activateTransition(bool active) {
		if (active)
			InTransition.Add(this);
		else
			InTransition.Remove(this);
	}

	internal static bool transitionRunning() {
		foreach (axUIButton b in InTransition)
			if (b && b.gameObject.activeInHierarchy)
				return true;
		return false;
	}

	/// <summary>
	/// Runs the action, then refreshes what the button shows.
	/// </summary>
	internal void tap() {
		action();
		updateUI();
	}
}
