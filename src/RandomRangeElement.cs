/*
 * Weighted choice for RandomRange; it counts only while Supported, and its weight is one unless a
 * subclass overrides occurence.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RandomRangeElement {
    public string Name = string.Empty;
    public bool Supported = true;

    public virtual float occurence() { return 1.0f; }
}
