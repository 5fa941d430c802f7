using UnityEngine;

/// <summary>
/// X body friction trigger for right XWave's edge. This trigger
/// activates movement friction effect on its XWave.
/// </summary>
public class XBodyFrictionTriggerR: XBodyStayTrigger
{
    /// <summary>
    /// Turns the right scrape effect on while the right edge touches a matching collider.
    /// </summary>
    public override void enter(Collider2D col) {
        Wave.enableScrapeEmitterRight(true);
    }

    public override void exit(Collider2D col) {
        Wave.enableScrapeEmitterRight(false);
    }
}
