using UnityEngine;

/// <summary>
/// A FlipButton of a FlipButtonRadioGroup (in its parents): a tap makes it the group's active
/// button, which shows PanelActive while the others show panelInactive().
/// </summary>
public class FlipRadioButton : FlipButton {
	public axShape PanelInactive;
	public axShape PanelActive;

	FlipButtonRadioGroup Group;

	public virtual axShape panelInactive() {
		return PanelInactive;
	}

	/// <summary>
	/// Runs when the button becomes the group's active button; the action returned runs after it.
	/// </summary>
	public virtual com.Action flipRadioAction() {
		return null;
	}

	public void connectToRadioGroup() {
		Group = GetComponentInParent<FlipButtonRadioGroup>();
	}

	public override com.Action flipAction() {
		if (Group)
			Group.activate(this);
		return null;
	}

	protected override void constructWidget() {
		base.constructWidget();
		connectToRadioGroup();
	}
}
