using UnityEngine;

/// <summary>
/// Swipe that turns the wave left.
/// </summary>
public class SwipeLeft : DirectSwipe {
    /// <summary>
    /// Does nothing when no wave exists.
    /// </summary>
    public override void action() {
        if(SGame.world.el.Wave) {
            SGame.world.el.Wave.goLeft();
        }
    }
}
