using UnityEngine;

/// <summary>
/// World elements array.
/// </summary>
public class WorldElementsArray : axMono {
	public WorldElement[] Elements;
}
