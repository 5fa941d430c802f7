/*
 * Counts frames in each one-second window and shows the rate on an optional label.
 */
using UnityEngine;

public class axFrameRateCounter : axMono {
	
	public axDebugLabel Label;
	public string LabelPrefix;
	public string LabelPostfix;

	float UpdateInterval = 1.0f;
	
	int FrameCount;
	float TimeLeft;
	float FrameRate;

	public axFrameRateCounter() {
	}
	
	void Start () {
		TimeLeft = UpdateInterval;
		updateUI();
    }
	
	void Update () {
		if (TimeLeft <= 0.0) {
			// Divides by the fixed interval, not the time actually elapsed: 59 frames counted in a
			// window shows 59.
			FrameRate = FrameCount/UpdateInterval;
			updateUI();
			
			TimeLeft = UpdateInterval;
			FrameCount = 0;
		}else {
			TimeLeft -= Time.deltaTime;
			FrameCount++;
		}
	}
	
	public float rate() {
		return FrameRate;
	}
	
	void updateUI() {
		if (Label!=null) {
			Label.setText(LabelPrefix + FrameRate + LabelPostfix);
		}
	}
}
