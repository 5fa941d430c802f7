/*
 * Base for components that reapply values each LateUpdate and on enable. Targets are taken via
 * getObject from every transform beneath each of Groups, children before their parent, and then
 * from each entry of Objects; each target goes through the overridable applyParameters.
 */
using System;
using UnityEngine;

public class axAnimate<T> : axMono
{
	// Object Transforms
	public Transform[] Groups;	

	// Objects
	public T[] Objects;	

	virtual protected void applyParameters(T o)
	{
	}

	virtual protected T getObject(Transform t)
	{
		return default(T);
	}

	void applyAllParameters()
	{
		foreach(Transform g in Groups)
		{
   			applyParametersRecursive(g);
		}

		foreach(T e in Objects)
		{
			applyParameters(e);
		}
	}

	void applyParametersRecursive(Transform t)
	{
		for (int i = 0; i < t.childCount; ++i)
			applyParametersRecursive(t.GetChild(i));

		applyParameters(getObject(t));
	}
	
	void LateUpdate() 
	{
		applyAllParameters();
	}

	void OnEnable()
	{
		applyAllParameters();
	}	
}
