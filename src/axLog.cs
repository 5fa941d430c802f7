/*
 * Shows log text as a stack of line objects under LinesGroup, and can mirror the engine's log with
 * a color for each message type. print instantiates a line, appends it, trims the oldest lines
 * beyond LinesCapacity and restacks the rest. After AutoScrollStep idle seconds, Update slides the
 * stack up by the top line's height over SoftScrollDuration and then destroys that line.
 */
using UnityEngine;
using System.Collections.Generic;

public class axLog : axMono {
	public Color ColorError;
	public Color ColorAssert;
	public Color ColorWarning;
	public Color ColorRegular;
	public Color ColorException;

	public bool LogEnabled = true;
	public bool UseForUnityLog = true;
	public float FontSize = 1.0f;
	public int LinesCapacity = 3;
	public axLogLine LinePrefab;
	public Transform LinesGroup;

	public bool AutoScroll = true;
	public float AutoScrollStep = 3.0f; // seconds

	List<axLogLine> Lines = new List<axLogLine>();
	float ScrollStepTime;

	bool SoftScrollOut = false;
	float SoftScrollDuration = 0.25f;
	float SoftScrollTime = 0.0f;

	void Awake() {
		if (UseForUnityLog)
			Application.logMessageReceived += unityLogHandler;
	}

	void OnDestroy() {
		// Unsubscribing is harmless even if Awake never subscribed.
		Application.logMessageReceived -= unityLogHandler;
	}

	void Update() {
        if (AutoScroll && Lines.Count>0) {
			if (!SoftScrollOut) {
				ScrollStepTime -= Time.deltaTime;
				if (ScrollStepTime<=0) {
					ScrollStepTime = AutoScrollStep;
					updateLinesPosition();
					// Starts the slide phase; the top line is removed only when that phase ends.
					SoftScrollOut = true;
					SoftScrollTime = 0;
				}
			}else {
				SoftScrollTime += Time.deltaTime;
				if (SoftScrollTime>=SoftScrollDuration) {
					SoftScrollOut = false;
					SoftScrollTime = 0;
					removeTopLine();
				}
				updateLinesPosition();
			}
		}
	}

	public void print(string text, Color col) {
		if (!LogEnabled)
			return;
		
		axLogLine line = createEmptyLine();
		line.setFontSize(FontSize);
		line.setText(text);
		line.setColor(col);
		// Matches the group's layer so that layer-based culling treats the line like the group.
		line.gameObject.layer = LinesGroup.gameObject.layer;
		addLineToQueue(line);
		trimQueueToCapacity();
		updateLinesPosition();
		// Each new message restarts the idle countdown, so scrolling waits while messages keep
		// coming.
		ScrollStepTime = AutoScrollStep;
	}

	public void print(string text) {
		print(text, ColorRegular);
	}

	void unityLogHandler(string logString, string stackTrace, LogType type)
	{
		switch (type) {
		case LogType.Error:
			print (logString, ColorError);
			break;
		case LogType.Assert:
			print (logString, ColorAssert);
			break;
		case LogType.Warning:
			print (logString, ColorWarning);
			break;
		case LogType.Log:
			print (logString, ColorRegular);
			break;
		case LogType.Exception:
			print (logString, ColorException);
			break;
		}
	}

	axLogLine createEmptyLine() {
		return Instantiate(LinePrefab.gameObject).GetComponent<axLogLine>();
	}

	void addLineToQueue(axLogLine line) {
		line.transform.parent = LinesGroup;
		Lines.Add(line);
	}

	void trimQueueToCapacity() {
		while (Lines.Count>LinesCapacity) {
			removeTopLine();
		}
	}

	void removeTopLine() {
		Destroy(Lines[0].gameObject);
		Lines.RemoveAt(0);
	}

	void updateLinesPosition() {
		if (Lines.Count>0) {
			float offset = (SoftScrollTime/SoftScrollDuration)*Lines[0].getHeight();
			foreach (axLogLine l in Lines) {
                l.transform.position = new Vector3(LinesGroup.transform.position.x, LinesGroup.transform.position.y + offset, LinesGroup.transform.position.z);
                offset -= l.getHeight();
			}
		}
	}
}
