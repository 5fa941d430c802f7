/*
 * Drives a value from a start to an end over a duration, writing each step back through the set
 * callback. A caller starts a run with go and then calls process repeatedly. Each call advances
 * time by com.time.td(), blends through the subclass's interpolate, and on the final step fires
 * the one-shot override or else the default post action. The axI classes supply only the blend:
 * linear for LerpFloat, the positions and colours, and angle-aware for LerpAngleFloat and both
 * components of LerpVector2.
 */
using UnityEngine;

public class axI {

	public class LerpFloat : axInterpolator<float> {
		
		public LerpFloat (axInterpolator<float>.SetAction setAction, axInterpolator<float>.GetAction getAction, axInterpolator<float>.OverAction postAction = null) : 
			base (setAction, getAction, postAction) {}
		
		protected override float interpolate (float start, float end, float normTime) {
			return Mathf.Lerp (start, end, normTime);
		}
	}

	public class LerpAngleFloat : axInterpolator<float> {
		
		public LerpAngleFloat (axInterpolator<float>.SetAction setAction, axInterpolator<float>.GetAction getAction, axInterpolator<float>.OverAction postAction = null) : 
			base (setAction, getAction, postAction) {}
		
		protected override float interpolate (float start, float end, float normTime) {
			return Mathf.LerpAngle (start, end, normTime);
		}
	}

	public class LerpVector2 : axInterpolator<Vector2> {
	
		public LerpVector2 (axInterpolator<Vector2>.SetAction setAction, axInterpolator<Vector2>.GetAction getAction, axInterpolator<Vector2>.OverAction postAction = null) : 
			base (setAction, getAction, postAction) {}
	
		protected override Vector2 interpolate (Vector2 start, Vector2 end, float normTime) {
			// Each component goes through LerpAngle, so it takes the shorter way round in degrees:
			// 350 to 10 passes through 0.
			return new Vector2 (Mathf.LerpAngle(start.x, end.x, normTime), Mathf.LerpAngle(start.y, end.y, normTime));
		}
	}

	public class LerpVector2Position : axInterpolator<Vector2> {
	
		public LerpVector2Position (axInterpolator<Vector2>.SetAction setAction, axInterpolator<Vector2>.GetAction getAction, axInterpolator<Vector2>.OverAction postAction = null) : 
			base (setAction, getAction, postAction) {}
	
		protected override Vector2 interpolate (Vector2 start, Vector2 end, float normTime) {
			return new Vector2 (Mathf.Lerp(start.x, end.x, normTime), Mathf.Lerp(start.y, end.y, normTime));
		}
	}

	public class LerpVector3Position : axInterpolator<Vector3> {
	
		public LerpVector3Position (axInterpolator<Vector3>.SetAction setAction, axInterpolator<Vector3>.GetAction getAction, axInterpolator<Vector3>.OverAction postAction = null) : 
			base (setAction, getAction, postAction) {}
	
		protected override Vector3 interpolate (Vector3 start, Vector3 end, float normTime) {
			return new Vector3(Mathf.Lerp(start.x, end.x, normTime), Mathf.Lerp(start.y, end.y, normTime), Mathf.Lerp(start.z, end.z, normTime));
		}
	}

	public class LerpColor : axInterpolator<Color> {
		
		public LerpColor (axInterpolator<Color>.SetAction setAction, axInterpolator<Color>.GetAction getAction, axInterpolator<Color>.OverAction postAction = null) : 
			base (setAction, getAction, postAction) {}
		
		protected override Color interpolate (Color start, Color end, float normTime) {
			return Color.Lerp (start, end, normTime);
		}
	}

}

public class axInterpolator<T> {
	
	public delegate T GetAction ();
	public delegate void OverAction (T val);
	public delegate void SetAction (T val);
	
	GetAction GetValue;
	SetAction SetValue;
	OverAction PostAction;
	/// <summary>
	/// go sets this for each run and clears it once it fires, so it replaces PostAction for that
	/// run only.
	/// </summary>
	OverAction PostActionOverride;

	T ValueStart;
	T ValueEnd;
	T ValueCurrent;
	float Duration;
	/// <summary>
	/// Time equal to Duration marks an idle or finished run.
	/// </summary>
	float Time;
	
	public axInterpolator (SetAction setAction, GetAction getAction, OverAction postAction) {
		SetValue = setAction;
		GetValue = getAction;
		PostAction = postAction;
		Duration = Time = 0f;
	}

	public void go (T val, float duration, OverAction postActionOverride = null) {
		// Starts from whatever GetValue reports now.
		go (GetValue(), val, duration, postActionOverride);	
	}

	public void go (T valStart, T valEnd, float duration, OverAction postActionOverride = null) {
		ValueStart = valStart;
		ValueEnd = valEnd;
		Duration = duration;
		Time = 0f;
		PostActionOverride = postActionOverride;
		
		// A non-zero duration shows the start value at once. A zero duration jumps straight to the
		// end and fires the post action, leaving Time and Duration both zero so the run counts as
		// finished.
		if (duration != 0)
			applyValue (valStart);
		else {
			applyValue (valEnd);
			if (PostActionOverride != null) {
				PostActionOverride (valEnd);
				PostActionOverride = null;
			}
			else if (PostAction != null)
				PostAction (valEnd);
		}
	}

	public void stop () {
		// Ends the run without firing any post action; ValueCurrent keeps the last applied value.
		Time = Duration = 0;
	}
	
	public T current () {
		return ValueCurrent;	
	}
	
	public float normalTime () {
		// A zero duration reads as complete, which avoids dividing by zero.
		return Duration == 0 ? 1f : Time / Duration;
	}
	
	public bool active () {
		return Time != Duration;
	}
	
	public bool process () {
		// Returns true only when nothing is running; the step that finishes a run still returns
		// false.
		if (Time == Duration)
			return true;
		Time += com.time.td();
		if (Time >= Duration) {
			// Clamping makes the last blend use exactly 1, so the end value lands exactly. For
			// example, a duration of 2 with steps of 0.5 gives normalized times 0.25, 0.5, 0.75
			// and 1.
			Time = Duration;
		}
		T val = interpolate (ValueStart, ValueEnd, Time / Duration);
		applyValue (val);
		if (Time == Duration) {
			if (PostActionOverride != null) {
				PostActionOverride (val);
				PostActionOverride = null;
			}
			else if (PostAction != null)
				PostAction (val);
		}
		return false;
	}
	
	/// <summary>
	/// Subclasses override this with the actual blend.
	/// </summary>
	protected virtual T interpolate (T start, T end, float normTime) {
		return default(T);
	}

	void applyValue (T val) {
		// ValueCurrent is cached so that current() can report the value without calling GetValue.
		ValueCurrent = val;
		SetValue (val);
	}
}
