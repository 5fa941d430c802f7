/*
 * Renames a GameObject from Prefix plus a live value, such as "Enemies (3)" for Prefix Enemies
 * with three children, or its world Z.
 */
using UnityEngine;

public class axLiveChildrenCount : axLiveName {
	public axLiveChildrenCount() {
	}

	protected override void onSceneChange() {
		gameObject.name = Prefix + " (" + transform.childCount + ")";
	}
}

[ExecuteInEditMode]
public class axLiveName : axMono {
	public string Prefix = string.Empty;
	
	public axLiveName() {
	}

	/// <summary>
	/// Does nothing here; subclasses override it to rename the object.
	/// </summary>
	protected virtual void onSceneChange() {

	}
}

public class axLivePositionZ : axLiveName {
	public axLivePositionZ() { }

	protected override void onSceneChange() {
		gameObject.name = Prefix + " {pz: " + transform.position.z + " }";
	}
}
