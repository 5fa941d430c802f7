/*
 * Debug widget that maps configurable keys to changes in game time speed and in the world camera's
 * roll. Only the first matching key in the if-else chain acts, so if two fields hold the same key
 * code, the earlier branch wins.
 */
using UnityEngine;

public class DebugKeyControls : axUIWidget
{
    public float TimeSpeedIncrement;
    public KeyCode KeySpeedUp;
    public KeyCode KeySpeedDown;
    public KeyCode KeySpeedReset;

    public float CameraRollIncrement;
    public KeyCode KeyRotateCameraLeft;
    public KeyCode KeyRotateCameraRight;

    public override void keyDownHandler(KeyCode k)
    {
        if (k == KeySpeedUp)
            com.time.setSpeed(com.time.speed() + TimeSpeedIncrement);
        else if (k == KeySpeedDown)
            com.time.setSpeed(com.time.speed() - TimeSpeedIncrement);
        else if (k == KeySpeedReset)
            com.time.setSpeed(1);
        else if (k == KeyRotateCameraLeft)
            SGame.go.cam.World.roll(SGame.go.cam.World.getRoll() + CameraRollIncrement);
        else if (k == KeyRotateCameraRight)
            SGame.go.cam.World.roll(SGame.go.cam.World.getRoll() - CameraRollIncrement);
    }
}
