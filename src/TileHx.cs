/*
 * Tile that fills its group with a random formation of Hx elements. It picks one formation for the
 * generator's current mode, places it at the group's centre, matches the body scale, and hands it
 * the Hx range and this tile.
 */
using UnityEngine;

public class TileHx : TileConsumable
{
    public GElementsRange Formations;
    public GElementsRange Hxs;

    protected override void createSubElements()
    {
        if (Formations)
        {
            HxFormation formation = com.go.instantiate<HxFormation>(Formations.getRandomElement(SGame.go.world.Generator.Mode), Group.position);
            formation.transform.parent = Group;
            // Copies the scale of Body, not of Group, so the formation matches the tile's visible
            // size.
            formation.transform.localScale = Body.localScale;
            formation.instantiate(Hxs, this);
        }
        else
        {
            Debug.LogWarning("No formations range for TileHx specified. No Hx is generated.");
        }
    }
}
