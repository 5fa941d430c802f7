using UnityEngine;

/// <summary>
/// A layout of crystals for a TileHx: one crystal from the tile's range at each point. The
/// crystals stay under the formation and go back to their pools with it.
/// </summary>
public class HxFormation : Proto
{
    public Transform[] Points;

    public void instantiate(GElementsRange hxs, TileHx tile)
    {
        for (int i = 0; i < Points.Length; i++)
        {
            CHx prefab = hxs.getRandomElement<CHx>(SGame.go.world.Generator.Mode);
            CHx hx = prefab.Cache.get<CHx>(Points[i].position);
            hx.setCellElement(tile);
            hx.transform.parent = Points[i];
            // The formation carries the tile's scale.
            hx.transform.localScale = Vector3.one;
        }
    }

    public override void end()
    {
        // Proto.clearGroup does not descend into a Proto, so the crystals are returned here.
        Proto.clearGroup(transform);
    }
}
