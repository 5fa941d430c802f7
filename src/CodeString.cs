using UnityEngine;

/// <summary>
/// Code string.
/// </summary>
public class CodeString {
    /// <summary>
    /// Pairs a numeric code with a message; Message starts empty rather than null.
    /// </summary>
    public int Code;
    public string Message = string.Empty;
}
