/*
 * Swipe action that turns the current wave right, when a wave exists.
 */
using UnityEngine;

public class SwipeRight : DirectSwipe {
    public override void action() {
        if(SGame.world.el.Wave) {
            SGame.world.el.Wave.goRight();
        }
    }
}
