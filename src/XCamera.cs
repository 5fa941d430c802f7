/*
 * Main world camera rig, built from nested transforms. ChaseGroup follows the wave vertically,
 * PositionGroup holds the pan, RollGroup holds the roll, and two shake groups are driven by
 * animations. Roll, zoom and pan go through interpolators created in construct; process2 advances
 * them every frame and also snaps the chase group to the wave. Zoom is a multiplier on the
 * orthographic size captured in begin, and every roll is copied to the starfield camera.
 */
using UnityEngine;

public class XCamera : Proto
{
    public enum Mode
    {
        Still,
        RockNRoll
    }
    public enum Speed
    {
        Fast,
        Slow
    }

    public Vector2 WorldPosition;
    public float DefaultRoll;
    public float DefaultZoom = 1;
    public float ChasePaddingH = 0.25f;
    public float ChaseSpeed = 200;
    public RockNRoll RockNRoll;

    public Transform ChaseGroup;
    public Transform PositionGroup;
    public Transform RollGroup;
    public Transform ShakeGroup0;
    public Transform ShakeGroup1;

    public Animation AnimShake0;
    public Animation AnimShake1;

    public Transform EnvironmentStart;
    public Transform EnvironmentEnd;

    Camera Camera;
    Mode IdleMode;
    float DefaultOrthographicSize;
    /// <summary>
    /// The wave must rise above this y before the camera follows it. reset sets it to the wave
    /// root's height.
    /// </summary>
    float ChaseStartYLimit;

    axI.LerpAngleFloat RollI;
    axI.LerpFloat ZoomI;
    axI.LerpVector2 PosI;

    /// <summary>
    /// Snaps the rig back: chase origin, still mode, the default pan, and the default roll and zoom
    /// with zero duration.
    /// </summary>
    public void reset()
    {
        ChaseGroup.position = Vector3.zero;
        ChaseGroup.localRotation = Quaternion.identity;
        ChaseStartYLimit = SGame.go.world.WaveRoot.position.y;

        setMode(Mode.Still);
        setPosition(WorldPosition);
        resetTransform();
        SGame.go.cam.Starfield.reset();
    }

    public void resetTransform()
    {
        roll(DefaultRoll, 0);
        zoom(DefaultZoom, 0);
    }

    public Vector2 elementScreenPosition(WorldElement e)
    {
        return Camera.WorldToScreenPoint(e.Handle.position);
    }

    public Vector3 elementViewportPosition(WorldElement e)
    {
        return Camera.WorldToViewportPoint(e.Handle.position);
    }

    public Camera cam()
    {
        return Camera;
    }

    #region Transformations

    /// <summary>
    /// Position
    /// </summary>

    public void move(Vector2 pos, float duration = 0)
    {
        PosI.go(pos, duration);
    }

    public void setPosition(Vector2 pos)
    {
        PositionGroup.localPosition = new Vector3(pos.x, pos.y, PositionGroup.localPosition.z);
    }

    public Vector2 getPosition()
    {
        return new Vector2(PositionGroup.localPosition.x, PositionGroup.localPosition.y);
    }

    /// <summary>
    /// Chase
    /// </summary>
    public void setChaseStartYLimit(float yLimit)
    {
        ChaseStartYLimit = yLimit;
    }

    public void setChasePositionY(float yPos)
    {
        ChaseGroup.position = new Vector3(ChaseGroup.position.x, yPos, ChaseGroup.position.z);
    }

    /// <summary>
    /// Roll
    /// </summary>

    public void roll(float angle, float duration = 0)
    {
        RollI.go(angle, duration);
    }

    /// <summary>
    /// Unity returns this z angle in the range 0 to 360, so a roll set to −30 reads back as 330.
    /// </summary>
    public float getRoll()
    {
        return RollGroup.localRotation.eulerAngles.z;
    }

    void setRoll(float angle) // angle absolute
    {
        RollGroup.localRotation = Quaternion.Euler(RollGroup.localRotation.eulerAngles.x, RollGroup.localRotation.eulerAngles.y, angle);
        // Keeps the starfield turned by the same angle as the world view.
        SGame.go.cam.Starfield.setRoll(angle);
    }

    /// <summary>
    /// Zoom
    /// </summary>
    public void zoom(float mul, float duration = 0)
    {
        ZoomI.go(mul, duration);
    }

    public float getZoom()
    {
        // Inverse of setZoom. With a default size of 5 and a current size of 2.5, this returns 2.
        return DefaultOrthographicSize / Camera.orthographicSize;
    }

    void setZoom(float mul) // mul absolute
    {
        // begin has to run first, because DefaultOrthographicSize stays zero until it does.
        Camera.orthographicSize = DefaultOrthographicSize / mul;
    }

    /// <summary>
    /// Colors
    /// </summary>
    public void slideBackgroundColor(Color col, float duration)
    {
        SGame.go.cam.Starfield.slideBackgroundColor(col, duration);
    }

    /// <summary>
    /// Shakes
    /// </summary>

    public void shakeInSpace(bool doEnable)
    {
        if (doEnable)
        {
            AnimShake0.Play("SpaceShake");
        }
        else
        {
            AnimShake0.Stop();
            // Zeroes the group after stopping, so a stopped shake leaves no offset behind.
            ShakeGroup0.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// A null clip name stops the second shake instead of playing it.
    /// </summary>
    public void shake(string clipName)
    {
        if (clipName != null)
        {
            AnimShake1.Play(clipName);
        }
        else
        {
            AnimShake1.Stop();
            ShakeGroup1.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// States
    /// </summary>

    public void setMode(Mode mode)
    {
        IdleMode = mode;
    }

    public Mode mode()
    {
        return IdleMode;
    }

    /// <summary>
    /// Chase logic
    /// </summary>

    public bool chasing()
    {
        // Needs a wave to exist; process2 checks for one before it gets here.
        return SGame.world.el.Wave.Handle.position.y > ChaseStartYLimit;
    }

    void chaseRigid()
    {
        Vector3 wPos = SGame.world.el.Wave.Handle.position;

        if (chasing())
        {
            // Moves to the wave's full world position, z included, and only after chasing starts.
            ChaseGroup.position = wPos;
        }
    }

    #endregion

    // Interpolations

    void processInterpolations()
    {
        RollI.process();
        ZoomI.process();
        PosI.process();
    }

    public override void construct()
    {
        Camera = GetComponentInChildren<Camera>();

        // The interpolators call setRoll, setZoom and setPosition, so roll, zoom and move do
        // nothing until construct has run and process2 keeps ticking them.
        RollI = new axI.LerpAngleFloat((v) => { setRoll(v); }, () => { return getRoll(); });
        ZoomI = new axI.LerpFloat((v) => { setZoom(v); }, () => { return getZoom(); });
        PosI = new axI.LerpVector2((v) => { setPosition(v); }, () => { return getPosition(); });
    }

    public override void begin()
    {
        DefaultOrthographicSize = Camera.orthographicSize;
    }

    public override void process2()
    {
        if (SGame.world.el.Wave)
        {
            chaseRigid();

            // Random camera motion runs only in RockNRoll mode, while the wave is controlled and
            // the balance bonus is off.
            if (SGame.world.el.Wave.controlled())
            {
                switch (IdleMode)
                {

                    case Mode.RockNRoll:
                        if (RockNRoll && !SGame.go.bonus.Balance.isActivated())
                        {
                            RockNRoll.process();
                        }
                        break;

                }
            }
        }
        // Runs even without a wave, so transitions that have started can still finish.
        processInterpolations();
    }
}

/// <summary>
/// Settings for one camera change: the action type, roll and zoom targets with their durations, the
/// idle mode, and a RockNRoll setup.
/// </summary>
[System.Serializable]
public class XCameraCommand
{
    public enum Action
    {
        None,
        Zoom,
        Roll,
        ZoomRoll,
        Reset
    }

    public Action CameraAction;
    public float Roll;
    public float Zoom = 1;
    public float ZoomDuration = 0.2f;
    public float RollDuration = 0.2f;
    public XCamera.Mode IdleMode;
    public RockNRoll RockNRoll;
}
