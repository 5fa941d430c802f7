/*
 * Keeps a pool of inactive copies of a Proto prefab as children of the Instance group. initialize
 * clears and refills the pool. get hands out the first inactive child, or makes a new one, then
 * positions it, tags it with the owning group, sets its active state and restarts it. Instance
 * starts as the object itself in Awake and can be redirected by assignInstance, so calls on a
 * template then act on another group's children.
 */
using UnityEngine;

public class CacheGroup : axMono {
	
	public Proto Element;
	public int Capacity;
	
	CacheGroup Instance;
	
	public void initialize () {
		// first, cleanup old elements
		Instance.empty();
		
		for (int i = 0; i < Capacity; i++) {
			GameObject go = Instantiate(Element.gameObject);
			// Each copy is named after the prefab plus its index, such as "Element.0", and parked
			// inactive so that get can find it.
			go.name = Element.name + "." + i;
			
			go.transform.parent = Instance.transform;
			go.SetActive (false);
		}
	}
	
	public void empty () {
		com.go.clearGroupImmediate (Instance.transform);
	}
	
	public GameObject get (bool activate = true) {
		return get (Vector3.zero, Quaternion.identity, activate);
	}
	
	public GameObject get (Vector3 position, bool activate = true) {
		return get (position, Quaternion.identity, activate);
	}
	
	/// <summary>
	/// When no inactive child is left a new object is made and parented under Instance, so the pool
	/// grows by one.
	/// </summary>
	public GameObject get (Vector3 position, Quaternion rotation, bool activate = true) {
		GameObject result = getFirstInactiveElement();
		if (result == null) {
			Debug.LogWarning ("Cache group '" + name + "' doesn't contain any more unused objects, increasing capacity (nominal capacity: " + Capacity + ")");
			// The extra object gets no index suffix, and Capacity is not raised.
			result = (GameObject)Instantiate(Element.gameObject, position, rotation);
			result.transform.parent = Instance.transform;
		}
		else {
			result.transform.rotation = rotation;
			result.transform.position = position;
		}
		Proto proto = result.GetComponent<Proto>();
		// Cache records the group the object belongs to, and restart runs only after the active
		// state is set.
		proto.Cache = Instance;
		result.SetActive (activate);
		proto.restart();

		return result;
	}
	
	public T get <T> (bool activate = true) where T : Component {		
		return get(activate).GetComponent<T>();
	}

	public T get <T> (Vector3 position, bool activate = true) where T : Component {		
		return get(position, Quaternion.identity, activate).GetComponent<T>();
	}

	public T get <T> (Vector3 position, Quaternion rotation, bool activate = true) where T : Component {		
		return get(position, rotation, activate).GetComponent<T>();
	}

	public void assignInstance (CacheGroup inst) {
		Instance = inst;
	}

	GameObject getFirstInactiveElement ()
	{
		for (int i = 0; i < Instance.transform.childCount; i++) {
			Transform t = Instance.transform.GetChild(i);
			// activeSelf checks only the object's own flag, and children are scanned in order, so
			// the earliest one switched off is returned.
			if (!t.gameObject.activeSelf)
				return t.gameObject;
		}
		return null;
	}

	void Awake ()
	{
		// Until assignInstance is called, the group pools its own children.
		Instance = this;
	}

}
