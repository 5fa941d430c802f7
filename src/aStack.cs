/*
 * Runs queued actions one after another. Each process call begins the front action once and keeps
 * processing it until it reports done, then moves on to the next action in the same call. saPro,
 * saTimed and saAnimPlayAndWait supply the done test from a delegate, from elapsed scaled time, or
 * from an animation's playing state.
 */
using System.Collections.Generic;
using UnityEngine;

//
// Animation-Timeline-ActionStack
//
public class uaxAStack {
	public delegate void BeginAction();
	public delegate bool ProcessAction();
	
	List<uaxStackAction> Actions = new List<uaxStackAction>();
	bool ProcessingActions = true;
	
	public void add(uaxStackAction action) {
		Actions.Add(action);
	}
	
	public void process() {
		if (ProcessingActions) {
			// The loop stops at the first unfinished action, so later actions wait, while several
			// finished ones can clear in a single call.
			for (int i=0; i<Actions.Count; ++i) {
				uaxStackAction action = Actions[i];
				action.begin();

				// process the action and remove it once it is done
				if (!action.process())
					break;
				else
					action.remove();
			}
			// Removal happens after the loop so indices stay valid while iterating.
			Actions.RemoveAll(item => item.removed());
		}
	}
	
	public void clear() {
		Actions.Clear();
	}
}

public class uaxStackAction {
	bool Remove = false;
	
	uaxAStack.BeginAction Begin;
	/// <summary>
	/// Guards the begin delegate so it runs once, even though begin is called on every process
	/// pass.
	/// </summary>
	bool Begun = false;
	
	public uaxStackAction(uaxAStack.BeginAction begin) {
		Begin = begin;
	}

	public virtual void begin() {
		if (!Begun) {
			if (Begin!=null)
				Begin();
			Begun = true;
		}
	}

	public virtual bool process() {
		return true;
	}
	
	public void remove() {
		Remove = true;
	}

	// after remove is called
	public bool removed() {
		return Remove;
	}
}

class saPro : uaxStackAction {
	uaxAStack.ProcessAction Process;

	public saPro(uaxAStack.BeginAction begin, uaxAStack.ProcessAction process = null) : base(begin) {
		Process = process;
	}
	
	public override bool process() {
		if (Process!=null) {
			return Process();
		}else
			return true;
	}
}

class saTimed : uaxStackAction {
	public delegate bool ProcessTimedAction(float elapsed, float duration, float normalTime);

	ProcessTimedAction Process;
	float Duration;
	float Elapsed;

	public saTimed(float duration, uaxAStack.BeginAction begin, ProcessTimedAction process) : base(begin) {
		Process = process;
		Duration = duration;
		Elapsed = 0;
	}
	
	public override bool process() {
		if (Process!=null) {
			Elapsed += com.time.td();
			// Clamped so the last call sees normalTime exactly 1. With duration 0.5 and 0.2 s
			// steps, the calls get 0.4, 0.8, then 1.0, and that step finishes whatever the
			// delegate returns.
			if (Elapsed>=Duration) {
				Elapsed = Duration;
				Process(Elapsed,Duration, Elapsed/Duration);
				return true;
			}else {
				return Process(Elapsed,Duration, Elapsed/Duration);
			}
		}else
			return true;
	}
}

class saAnimPlayAndWait : uaxStackAction {
	Animation Anim;
	string Clip;
	bool Begun;

	public saAnimPlayAndWait(Animation anim, string clip = null) : base(null){
		Anim = anim;
		Clip = clip;
	}

	/// <summary>
	/// Does not call the base begin(); on the first call it plays only if the animation is idle, so
	/// an animation already playing is simply waited on, and a finished one is not replayed.
	/// </summary>
	public override void begin() {
		if (Begun)
			return;
		Begun = true;
		if (Anim && !Anim.isPlaying) {
			if (Clip!=null)
				Anim.Play(Clip);
			else
				Anim.Play();
		}
	}

	public override bool process() {
		if (Anim)
			return !Anim.isPlaying;
		else
			return true;
	}
}
