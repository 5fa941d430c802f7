using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the objects that live in the game: construct() once, begin() each time the object comes
/// into play, process()/process2()/processFixed() every frame, late frame and fixed step while not
/// paused, end() when it is removed. A pooled object (Cache set) goes back to its cache on remove().
/// </summary>
public class Proto : axMono {
	/// <summary>
	/// The pool the object came from; CacheGroup.get sets it.
	/// </summary>
	public CacheGroup Cache;

	bool Constructed;
	bool Begun;

	static readonly HashSet<Transform> PausedRoots = new HashSet<Transform>();

	public virtual void construct() { }
	public virtual void begin() { }
	public virtual void end() { }
	public virtual void process() { }
	public virtual void process2() { }
	public virtual void processFixed() { }

	/// <summary>
	/// Ends the object; a pooled one goes back inactive under its cache, any other is destroyed.
	/// </summary>
	public virtual void remove() {
		if (Begun) {
			Begun = false;
			end();
		}
		if (Cache) {
			transform.parent = Cache.transform;
			gameObject.SetActive(false);
		} else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Brings the object into play again (CacheGroup.get); a running object is ended first.
	/// </summary>
	public void restart() {
		constructOnce();
		if (Begun)
			end();
		Begun = true;
		begin();
	}

	/// <summary>
	/// Removes every Proto under the group; Protos inside another Proto belong to that one.
	/// </summary>
	public static void clearGroup(Transform group) {
		for (int i = group.childCount - 1; i >= 0; i--) {
			Transform child = group.GetChild(i);
			Proto p = child.GetComponent<Proto>();
			if (p)
				p.remove();
			else
				clearGroup(child);
		}
	}

	/// <summary>
	/// Stops (or resumes) the processing of the Protos under the roots, also of those that come
	/// under them while paused.
	/// </summary>
	public static void pauseHierarchies(Transform[] roots, bool doPause) {
		foreach (Transform root in roots) {
			if (doPause)
				PausedRoots.Add(root);
			else
				PausedRoots.Remove(root);
		}
	}

	void constructOnce() {
		if (!Constructed) {
			Constructed = true;
			construct();
		}
	}

	bool running() {
		if (!Begun)
			return false;
		if (PausedRoots.Count > 0)
			for (Transform t = transform; t != null; t = t.parent)
				if (PausedRoots.Contains(t))
					return false;
		return true;
	}

	void Awake() {
		constructOnce();
	}

	void Start() {
		// Scene objects come into play on their first frame; pooled ones already did in restart().
		if (!Begun) {
			Begun = true;
			begin();
		}
	}

	void Update() {
		if (running())
			process();
	}

	void LateUpdate() {
		if (running())
			process2();
	}

	void FixedUpdate() {
		if (running())
			processFixed();
	}
}
