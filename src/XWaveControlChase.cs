using UnityEngine;

/// <summary>
/// Control behaviour that turns the wave towards the touched half of the screen.
/// </summary>
public class XWaveControlChase: axUIWidget {
    /// <summary>
    /// Default keys.
    /// </summary>
    public KeyCode KeyTurnLeft, KeyTurnRight;

    #region Event handlers override
    public override void untouchHandler() {
        if(SGame.world.el.Wave) {
            goStraight();
        }
    }

    /// <summary>
    /// Every held touch steers towards the side of the screen centre where the finger is.
    /// </summary>
    public override void stickyTouchHandler(bool stickyTouch) {
        if(SGame.world.el.Wave) {
            screenCenteredHandling();
        }
    }

    /// <summary>
    /// A held turn key steers like a held touch on that side; releasing it flies straight.
    /// </summary>
    public override void stickyKeyDownHandler(KeyCode k, bool stickyKey) {
        if(SGame.world.el.Wave) {
            if(k == KeyTurnLeft) {
                goLeft();
            } else if(k == KeyTurnRight) {
                goRight();
            }
        }
    }

    public override void keyUpHandler(KeyCode k) {
        if(SGame.world.el.Wave && (k == KeyTurnLeft || k == KeyTurnRight)) {
            goStraight();
        }
    }
    #endregion

    #region Control handlers
    /// <summary>
    /// Compares the touch with the wave's screen position instead of the screen centre.
    /// </summary>
    void playerCenteredHandling() {
        if (touchPosition().x > SGame.go.cam.World.elementScreenPosition(SGame.world.el.Wave).x) {
            goRight();
        } else {
            goLeft();
        }
    }

    void screenCenteredHandling() {
        // Integer division; a touch exactly at the centre turns left.
        if (touchPosition().x > Screen.width / 2) {
            goRight();
        } else {
            goLeft();
        }
    }
    #endregion

    #region Movement API
    void goLeft() {
        SGame.world.el.Wave.goLeft();
    }

    void goRight() {
        SGame.world.el.Wave.goRight();
    }

    void goStraight() {
        SGame.world.el.Wave.goStraight();
    }
    #endregion

    #region Helpers
    Vector2 touchPosition() {
        // Reads only the first touch, so at least one touch must be active.
        return Input.touches[0].position;
    }
    #endregion
}
