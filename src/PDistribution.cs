/*
 * Maps a mode value, documented as 0.0 to 1.0, to a parameter by linear interpolation. The Const
 * types blend a fixed Min and Max. The Range types first draw one random endpoint from each pair,
 * then blend between those two. The parameterless get reads the generator's current mode, and the
 * generic base classes return default(T).
 */
using System;
using UnityEngine;

public class PDistribution<T>
{
	public PDistribution() {}

	public virtual T get(float mode) { return default(T); }
	public virtual T get()           { return get(SGame.go.world.Generator.Mode); }
}

public class PDistributionConst<T> : PDistribution<T>
{
	// Members
	//
	public T	Min;
	public T	Max;
	
	// Methods
	public override T get(float mode) { return default(T); }
}

[Serializable]
public class PDistributionConstInt : PDistributionConst<int>
{
	public PDistributionConstInt() { }
	
	public override int get(float mode)
	{
		// Example: Min 2, Max 10 and mode 0.5 give (int)(8 * 0.5) + 2 = 6. The cast truncates the
		// fractional part toward zero.
		return ((int)((Max - Min) * mode)) + Min;																// in 0.0-1.0 range
	}
}

[Serializable]
public class PDistributionConstFloat : PDistributionConst<float>
{
	public PDistributionConstFloat(float min, float max)
	{
		Min = min;
		Max = max;
	}
	
	/// <summary>
	/// Mode 0 gives Min and mode 1 gives Max; values outside 0 to 1 extrapolate past them.
	/// </summary>
	public override float get(float mode)
	{
		return ((Max - Min) * mode) + Min;
	}
}

public class PDistributionRange<T> : PDistribution<T>
{
	// Methods
	public override T get(float mode) { return default(T); }
	
	// Members
	public T	Min0;
	public T	Max0;
	public T	Min1;
	public T	Max1;
}

[Serializable]
public class PDistributionRangeInt : PDistributionRange<int>
{
	public PDistributionRangeInt() { }
	
	public override int get(float mode)
	{
		// The int form of Random.Range excludes its maximum, so the + 1 makes each Max value
		// reachable.
		int rand0 = UnityEngine.Random.Range(Min0, Max0 + 1);
		int rand1 = UnityEngine.Random.Range(Min1, Max1 + 1);

		return ((int)((rand1 - rand0) * mode)) + rand0;																	// in 0.0-1.0 range
	}
}

[Serializable]
public class PDistributionRangeFloat : PDistributionRange<float>
{
	public PDistributionRangeFloat(float min0, float max0, float min1, float max1)
	{
		Min0 = min0;
		Max0 = max0;
		Min1 = min1;
		Max1 = max1;
	}
	
	public override float get(float mode)
	{
		// The float form of Random.Range includes both bounds, so no adjustment is needed here.
		float rand0 = UnityEngine.Random.Range(Min0, Max0);
		float rand1 = UnityEngine.Random.Range(Min1, Max1);

		return ((rand1 - rand0) * mode) + rand0;																		// in 0.0-1.0 range
	}
}
