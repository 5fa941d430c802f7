/// <summary>
/// The crystal. Taking it flashes the wave's Hx glow (XWave.consume).
/// </summary>
public class CHx : Consumable
{
}
