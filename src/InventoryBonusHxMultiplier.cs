/*
 * An hx-priced per-flight bonus that adds a Multiplier field, 1 by default; nothing here uses it.
 */
using UnityEngine;

public class InventoryBonusHxMultiplier : InventoryBonusHx
{
    [Header("Action")]
    public float Multiplier = 1;
}
