/// <summary>
/// The line across the track at the hi-score distance (XWave places it under FxRoot); it leaves
/// the world like any element.
/// </summary>
public class HiScoreLine : WorldElement
{
}
