using UnityEngine;

/// <summary>
/// A button whose face shows a copy of a shape prefab, made under the Face transform. A tap runs
/// flipAction() and then the action it returns, if any.
/// </summary>
public class FlipButton : axUIButton {
	public enum Flip { Left }

	/// <summary>
	/// Where the face's shape is made; flipTo replaces its children.
	/// </summary>
	public Transform Face;

	/// <summary>
	/// Turns the face to a copy of shape; null leaves an empty face. The turn happens at once.
	/// </summary>
	public void flipTo(axShape shape, Flip side = Flip.Left) {
		com.go.clearGroup(Face);
		if (shape) {
			Transform t = com.go.instantiate<axShape>(shape.gameObject, Face.position, Face.rotation).transform;
			t.parent = Face;
		}
	}

	public virtual com.Action flipAction() {
		return null;
	}

	protected override void action() {
		com.Action after = flipAction();
		if (after != null)
			after();
	}
}
