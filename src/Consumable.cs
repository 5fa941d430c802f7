using UnityEngine;

/// <summary>
/// A pick-up on a tile. Its collider is tagged "Consumable"; the wave takes it on contact.
/// </summary>
public class Consumable : CellSubElement
{
    public int Hx = 1;

    /// <summary>
    /// Adds Hx crystals, plays the collect sound and the take explosion, and removes the pick-up.
    /// </summary>
    public virtual void take()
    {
        App.addHx(Hx);
        SCom.go.sound.CrystalCollect.play();
        SGame.world.explode(SGame.go.fx.HxTake, 1.0f, Handle.position);

        remove();
    }
}
