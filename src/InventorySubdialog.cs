using UnityEngine;

/// <summary>
/// A section of the inventory dialog (waves, bonuses), placed under it; the section buttons switch
/// between them.
/// </summary>
public class InventorySubdialog : axUIWidget {
	bool Active;

	/// <summary>
	/// Shows or hides the section; onActivate() runs when that changes.
	/// </summary>
	public void activate(bool doActivate) {
		gameObject.SetActive(doActivate);
		if (doActivate == Active)
			return;
		Active = doActivate;
		onActivate(doActivate);
	}

	protected bool active() {
		return Active;
	}

	protected virtual void onActivate(bool doActivate) { }
}
