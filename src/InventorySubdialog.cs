using UnityEngine;

/// <summary>
/// A section of the inventory dialog (waves, bonuses), placed under it; the section buttons switch
/// between them.
/// </summary>
public class InventorySubdialog : axUIWidget {
	public virtual void activate(bool doActivate) {
		gameObject.SetActive(doActivate);
	}
}
