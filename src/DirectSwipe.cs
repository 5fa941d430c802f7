/*
 * Recognises a quick touch swipe. swipeBegin starts from the first touch's position, and each
 * swipeProcess call adds that touch's movement since the last call. Once the summed vector is long
 * enough and within AngleDiscrepancy degrees of Direction, before Duration seconds pass, the
 * overridable action runs once and tracking stops. Running out of time stops tracking without
 * calling action.
 */
using UnityEngine;

public class DirectSwipe : MonoBehaviour 
{
	public float AngleDiscrepancy = 0;

	public Vector2 Direction = Vector2.right;
	public float Distance = 1;
	public float Duration = 0.2f;

	bool SwipeActive = false;
	float SwipeTime = 0;
	Vector2 SwipeVector = Vector2.zero;

	Vector2 TouchLastPosition = Vector2.zero;

	public virtual void action() 
	{ 
	}

	public void swipeBegin()
	{
		SwipeActive = true;		
		SwipeVector = Vector2.zero;
		TouchLastPosition = touchPosition();
		SwipeTime = 0;
	}

	public void swipeEnd()
	{
		SwipeActive = false;
	}

	public void swipeProcess()
	{
		if (SwipeActive) {			
			SwipeVector += touchDeltaPosition();
			TouchLastPosition = touchPosition();
			SwipeTime += Time.deltaTime;

			if (SwipeTime <= Duration) {
				if (swipeMatch(SwipeVector)) {
					action();
					swipeEnd();
				}
			} else
				swipeEnd();
		}
	}

	bool swipeMatch(Vector2 v)
	{
		// Vectors shorter than Distance times axUIManager.ppcm() are rejected before the angle is
		// checked.
		if (Vector2.Distance(Vector2.zero, v) >= axUIManager.ppcm() * Distance) {
			return Vector2.Angle(Direction, v) <= AngleDiscrepancy;
		}

		return false;
	}

	Vector2 touchPosition()
	{
		return Input.touches[0].position;
	}

	Vector2 touchDeltaPosition()
	{
		return Input.touches[0].position - TouchLastPosition;
	}
}
