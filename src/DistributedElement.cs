using System;
using UnityEngine;

/// <summary>
/// An entry of a GElementsRange: a prefab and its draw weight by difficulty mode; unsupported
/// entries are left out of the draw.
/// </summary>
[Serializable]
public class DistributedElement
{
    public GameObject Prefab;
    public PDistributionConstFloat Distribution = new PDistributionConstFloat(1.0f, 1.0f);
    public bool Supported = true;
}
