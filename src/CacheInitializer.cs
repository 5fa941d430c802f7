/*
 * Clones each listed cache group under this object and points the template at its clone. It then
 * fills each clone and returns the summed capacities.
 */
using UnityEngine;

public class CacheInitializer : axMono {

	public CacheGroup[] CacheGroups;
	
	public int initialize () {
		int totalElements = 0;
		foreach (CacheGroup g in CacheGroups) {
			CacheGroup copy = Instantiate (g);
			g.assignInstance (copy);
			copy.transform.parent = transform;
			copy.name = g.name;
			copy.initialize ();
			totalElements += copy.Capacity;
		}
		return totalElements;
	}
}
