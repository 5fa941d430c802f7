/// <summary>
/// A pick-up that fills a whole cell (TileConsumable); it is taken as a crystal is.
/// </summary>
public class CCellConsumable : Consumable
{
    public float ProbabilityMultiplier = 1.0f;

    /// <summary>
    /// Scales the draw weight of the tiles that hold this consumable (GElementsRange).
    /// </summary>
    public float probabilityMultiplier()
    {
        return ProbabilityMultiplier;
    }
}
