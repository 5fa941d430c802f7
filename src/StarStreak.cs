/*
 * A star whose body flies along a weaving path. fly advances a timer, and each time the current
 * phase ends it moves to the next of Straight, Begin, Cross and Return in a loop, setting the
 * heading and the phase duration and bending the trail. The star's rect is the trail's bounds.
 * begin draws new pulse durations and a new turn angle from the ranges each time the star
 * restarts.
 */
using System;
using UnityEngine;

public class StarStreak : Star
{
    private enum Turn
    {
        Straight,
        Begin,
        Cross,
        Return
    }
    /// <summary>
    /// With the cos and sin heading used in fly, -90 degrees gives (0, -1), which is straight down.
    /// </summary>
    private const float StraightDirection = -90.0f;
    // Trail.
    public XTrail Trail;
    // Curve.
    private Turn TurnAction;
    private float TurnDuration = 0;
    private float TurnTime = 0;
    private float TurnAngle = 60.0f;
    private float Direction = StraightDirection;
    // Motion.
    public float Speed = 1.0f;
    private float PulseIntervalDuration = 0.4f;
    private float PulseDuration = 0.2f;
    // Random ranges.
    public RandomFloat PulseIntervalDurationRange = new RandomFloat(0.3f, 0.6f);
    public RandomFloat PulseDurationRange = new RandomFloat(0.15f, 0.4f);
    public RandomFloat TurnAngleRange = new RandomFloat(60.0f, 60.0f);
    private float TurnBeginAngle = StraightDirection;

    // Implementation.
    private void fly()
    {
        TurnTime += com.time.td();
        
        // The timer restarts at 0, so time past the phase end is dropped.
        if (TurnTime >= TurnDuration)
        {
            TurnTime = 0;
            switch(TurnAction)
            {
                case Turn.Straight:
                {
                    // Trace with TurnAngle 60: Begin heads to -150 or -30 for PulseDuration, Cross
                    // heads the opposite way for twice as long, and Return repeats Begin, so the
                    // sideways movement, 0.866 per unit speed, cancels out and the streak ends on
                    // its original line.
                    TurnBeginAngle = -TurnAngle;
                    // Random decide if star should turn left or right.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        TurnBeginAngle = -TurnBeginAngle;
                    }
                    turn(Turn.Begin, StraightDirection + TurnBeginAngle, PulseDuration);
                }
                    break;
                case Turn.Begin:
                {
                    turn(Turn.Cross, (StraightDirection - TurnBeginAngle), PulseDuration * 2);
                }
                    break;
                case Turn.Cross:
                {
                    turn(Turn.Return, StraightDirection + TurnBeginAngle, PulseDuration);
                }
                    break;
                case Turn.Return:
                {
                    turn(Turn.Straight, StraightDirection, PulseIntervalDuration);
                }
                    break;
            }
        }
        // The body moves Speed times the time step along the heading; this is the Body's local
        // position, separate from the transform that the base class eases back.
        Body.localPosition += new Vector3(Mathf.Cos(Direction * Mathf.Deg2Rad) * Speed * com.time.td(),
                                          Mathf.Sin(Direction * Mathf.Deg2Rad) * Speed * com.time.td(),
                                          0);
    }
    private void turn(Turn nextAction, float direction, float turnDuration)
    {
        TurnAction = nextAction;
        Direction = direction;
        TurnDuration = turnDuration;
        Trail.bend();
    }
    // Base.
    public override Rect rect()
    {
        // The bounds are taken from the trail, so the rect covers the whole streak rather than the
        // zero-size point the base class returns.
        return new Rect(Trail.bounds().min.x,
                        Trail.bounds().min.y,
                        Trail.bounds().size.x,
                        Trail.bounds().size.y);
    }
    // Unit.
    public override void begin()
    {
        // The base resets the explosion state first; the streak then starts in Straight for one
        // pulse interval.
        base.begin();
        PulseIntervalDuration = PulseIntervalDurationRange.Val;
        PulseDuration = PulseDurationRange.Val;
        TurnAngle = TurnAngleRange.Val;

        Direction = StraightDirection;
        TurnAction = Turn.Straight;
        TurnDuration = PulseIntervalDuration;
        TurnTime = 0;
    }
    public override void process()
    {
        // fly still runs on the step in which the base removes the star from its field.
        base.process();
        fly();
    }
}
