/*
 * Tracks whether a collider tagged TriggerTag touches this 2D trigger: enter and stay set the
 * flag, and exit clears it.
 */
using UnityEngine;

public class axContactTrigger : axMono
{
	public string TriggerTag;
	bool Contact = false;

	public bool contact()
	{
		return Contact;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag(TriggerTag)) {
			Contact = true;
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.CompareTag(TriggerTag)) {
			Contact = false;
		}
	}

	void OnTriggerStay2D(Collider2D col)
	{
		if (col.CompareTag(TriggerTag)) {
			Contact = true;
		}
	}
}
