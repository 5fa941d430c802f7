/*
 * Eases the local Z rotation toward a target angle; match starts a turn and each processMatch call
 * advances it.
 */
using UnityEngine;

public class FixedRotateZ : Proto {
	public float Speed;

	float TargetAngle;
	float Duration = 0;
	float TimeElapsed = 0;

	public void setAngle(float a) {
		transform.localEulerAngles = new Vector3(0,0,a);
	}

	public float angle() {
		return transform.localRotation.eulerAngles.z;
	}

	public void match(float a) {
		TargetAngle = a;
		float diff = Mathf.Abs(TargetAngle - angle());
		// Degrees divided by degrees per second: turning from 30 to 90 at Speed 60 gives a
		// Duration of 1 second.
		Duration = diff/Speed;
		TimeElapsed = 0;
	}

	public void processMatch() {
		if (TargetAngle!=angle() && Duration!=0) {
			TimeElapsed += com.time.td();
			if (TimeElapsed > Duration) {
				TimeElapsed = 0;
				Duration = 0;
				setAngle(TargetAngle);
				return;
			} else {
				setAngle (Mathf.LerpAngle (angle (), TargetAngle, TimeElapsed / Duration));
			}
		}
	}
}
