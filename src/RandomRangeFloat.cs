using UnityEngine;

/// <summary>
/// Random range of floats
/// </summary>
[System.Serializable]
public class RandomRangeFloat : RandomRange<RandomRangeElementFloat> {

}
