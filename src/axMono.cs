/*
 * Empty MonoBehaviour base that the components here inherit from.
 */
using UnityEngine;

public class axMono : MonoBehaviour {
}
