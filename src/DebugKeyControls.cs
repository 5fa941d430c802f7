using UnityEngine;

public class DebugKeyControls : axUIWidget
{
    /// <summary>
    /// Step and keys for changing game speed from the keyboard.
    /// </summary>
    public float TimeSpeedIncrement;
    public KeyCode KeySpeedUp;
    public KeyCode KeySpeedDown;
    public KeyCode KeySpeedReset;

    /// <summary>
    /// Roll step per key press in the two directions.
    /// </summary>
    public float CameraRollIncrement;
    public KeyCode KeyRotateCameraLeft;
    public KeyCode KeyRotateCameraRight;
}
