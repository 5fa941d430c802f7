using UnityEngine;
using System;

/// <summary>
/// Selects random elements from range, depending on their strategies - occurence.
/// </summary>
[System.Serializable]
public class RandomRange<T> where T: RandomRangeElement {
	/// <summary>
	/// Element weights come from occurence(); entries with Supported false are left out of both the
	/// total and the pick.
	/// </summary>
	public T[] Elements;

    /// <summary>
    /// Get random element from range
    /// </summary>
    public T get() {
        // An empty list returns default(T), which is null for these class types.
        if(Elements.Length == 0) {
            Debug.LogWarning("Elements list is empty");
            return default(T);
        }

        float totalOccurence = totalElementOccurence();
        // Chooses a point in [0, total]. For example, weights 1, 3 and 1 give a total of 5, and a
        // point of 2.5 lands in the second band [1, 4].
        float keyPoint = UnityEngine.Random.Range(0.0f, totalOccurence);
        float c = 0.0f;

        for (int i = 0; i < Elements.Length; i++) {
            if(!Elements[i].Supported)
                continue;
            float o = Elements[i].occurence();
            // Skips zero and negative weights, so they can never be picked here, even though
            // negative values lower the total.
            if (o <= 0.0f)
                continue;
            // Both bounds are inclusive, so a point that sits exactly on a boundary goes to the
            // earlier element.
            if (keyPoint >= c && keyPoint <= c + o) {                
                return Elements[i];
            } else {
                c += o;
            }
        }

        Debug.LogWarning("Failed to get an element, using occurences specified. Using random element.");

        // The fallback picks among the supported elements, ones with zero weight included; with
        // none supported, among all.
        T[] supported = Array.FindAll(Elements, e => e.Supported);
        if (supported.Length == 0)
            supported = Elements;
        return supported[UnityEngine.Random.Range(0, supported.Length)];
    }

    float totalElementOccurence() {
        float total = 0.0f;
        for (int i = 0; i < Elements.Length; i++) {
            if(!Elements[i].Supported)
                continue;
            total += Elements[i].occurence();
        }
        return total;

    }
}
