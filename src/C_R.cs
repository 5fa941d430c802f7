/*
 * Serializable random-value settings, each read through a Val getter. Every read draws a fresh
 * Unity Random sample, so two reads of the same property can differ.
 */
using UnityEngine;

[System.Serializable]
public class RandomBool {
	public float Rate;

	public RandomBool (float rate) {
		Rate = rate;
	}

	public bool Val {
		get {
			float rand = Random.Range (0f, 1f);
			// A Rate outside 0..1 always yields false; a Rate of 0.3 is true when the draw lands
			// at or below 0.3.
			return Rate >= 0f && Rate <= 1f && rand <= Rate;
		}
	}
}

[System.Serializable]
public class RandomFloat {
	public float Min;
	public float Max;
	
	public RandomFloat (float min, float max) {
		Min = min;
		Max = max;
	}
	
	public float Val {
		get {
			return Random.Range (Min, Max);
		}
	}

	public bool Prob {
		get {
			return
				com.rand.prob(Random.Range (Min, Max));
		}
	}
}

[System.Serializable]
public class RandomFloatCurve {
	
	public AnimationCurve Curve;
	
	public float Val {
		get {
			// Samples a time uniformly between the first and last keys, then returns the curve's
			// value there, so the curve needs at least one key.
			return Curve.Evaluate(Random.Range (Curve.keys[0].time, Curve.keys[Curve.length - 1].time));
		}
	}
}

[System.Serializable]
public class RandomInt {
	public int Min;
	public int Max;
	
	public RandomInt (int min, int max) {
		Min = min;
		Max = max;
	}
	
	public float Val {
		get {
			// The integer Range excludes its upper bound, so the +1 makes Max reachable: Min 1 and
			// Max 3 give 1, 2 or 3.
			return Random.Range (Min, Max + 1);
		}
	}
}
