using UnityEngine;

[ExecuteInEditMode]
public class MaintainRotation : axMono {
	public Vector3 Rotation;
	public MaintainRotation() {
	}

	/// <summary>
	/// Runs in edit mode too, resetting the world rotation every frame whatever the parent does.
	/// </summary>
	public void Update () {
		// Force the rotation to stay the same
		transform.rotation = Quaternion.Euler(Rotation.x, Rotation.y, Rotation.z);
	}
}
