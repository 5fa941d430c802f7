/*
 * Spins the object on each process call by Speed degrees per scaled second.
 */
using UnityEngine;

public class RotateObject : Proto {
	/**
	 * Speed in each axis.
	 **/
	public Vector3 Speed;
	
	public RotateObject() {
	}

	public override void process() {
		transform.Rotate(Speed*com.time.td());
	}
}
