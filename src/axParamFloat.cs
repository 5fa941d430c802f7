/*
 * One named float; the animate components read Param as a multiplier.
 */
using UnityEngine;

public class axParamFloat : axMono {
	
	public string Name;
	public float Param;
}
