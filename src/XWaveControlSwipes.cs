/*
 * Routes touch events to every DirectSwipe component on the same object, found once in
 * constructWidget. A non-sticky touch begins the swipes, a sticky touch processes them, and an
 * untouch ends them.
 */
using UnityEngine;

/// <summary>
/// Handles swips with current DirectSwipe class, if present.
/// </summary>
public class XWaveControlSwipes : axUIWidget {
    DirectSwipe[] Swipes;

    protected override void constructWidget() {
        Swipes = GetComponents<DirectSwipe>();
        if(Swipes.Length == 0) {
            Debug.LogWarning("XWaveControls: No swipes added.");
        }
    }

    /// <summary>
    /// Key input is ignored by overriding these handlers with empty bodies.
    /// </summary>
    public override void keyDownHandler(KeyCode k) { }
    public override void keyUpHandler(KeyCode k) { }
    public override void stickyKeyDownHandler(KeyCode k, bool stickyKey) { }

    #region Events
    public override void untouchHandler() {
        for(int i=0; i<Swipes.Length; i++) {
            Swipes[i].swipeEnd();
        }
    }

    public override void stickyTouchHandler(bool stickyTouch) {
        if(!stickyTouch) {
            for(int i = 0; i < Swipes.Length; i++) {
                Swipes[i].swipeBegin();
            }
        } else {
            for (int i = 0; i < Swipes.Length; i++) {
                Swipes[i].swipeProcess();
            }
        }
    }
    #endregion
}
