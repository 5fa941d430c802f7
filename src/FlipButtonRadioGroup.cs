using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The FlipRadioButtons under this object, in child order, of which one is active at a time.
/// </summary>
public class FlipButtonRadioGroup : axMono {
	List<FlipRadioButton> Buttons;
	FlipRadioButton Active;

	public void collectButtons() {
		Buttons = new List<FlipRadioButton>(GetComponentsInChildren<FlipRadioButton>(true));
	}

	public FlipRadioButton button(int index) {
		return buttons()[index];
	}

	/// <summary>
	/// Shows every button, the one at index active.
	/// </summary>
	public void show(int active) {
		Active = null;
		for (int i = 0; i < buttons().Count; i++)
			if (i != active)
				Buttons[i].flipTo(Buttons[i].panelInactive());
		activate(button(active));
	}

	/// <summary>
	/// Makes the button the active one: it shows its PanelActive, the one active before its
	/// panelInactive(), and its flipRadioAction() runs. Activating the active button does nothing.
	/// </summary>
	public void activate(FlipRadioButton b) {
		if (b == Active)
			return;
		FlipRadioButton before = Active;
		Active = b;
		if (before)
			before.flipTo(before.panelInactive());
		b.flipTo(b.PanelActive);
		com.Action after = b.flipRadioAction();
		if (after != null)
			after();
	}

	/// <summary>
	/// Empties every button's face; no button is active.
	/// </summary>
	public void hide() {
		Active = null;
		foreach (FlipRadioButton b in buttons())
			b.flipTo(null);
	}

	List<FlipRadioButton> buttons() {
		if (Buttons == null)
			collectButtons();
		return Buttons;
	}
}
