using UnityEngine;

/// <summary>
/// X body friction trigger for left XWave's edge. This trigger
/// activates movement friction effect on its XWave.
/// </summary>
public class XBodyFrictionTriggerL: XBodyStayTrigger
{
    /// <summary>
    /// Turns the left scrape effect on while the left edge touches a matching collider.
    /// </summary>
    public override void enter(Collider2D col) {
        Wave.enableScrapeEmitterLeft(true);
    }

    public override void exit(Collider2D col) {
        Wave.enableScrapeEmitterLeft(false);
    }
}
