using UnityEngine;

/// <summary>
/// Single element of of random float
/// </summary>
[System.Serializable]
public class RandomRangeElementFloat : RandomRangeElement {
    public RandomFloat Occurence;

    /// <summary>
    /// The weight is Occurence.Val, read on each call, so it can change between the total and the
    /// pick.
    /// </summary>
    public override float occurence() { return Occurence.Val; }
}
