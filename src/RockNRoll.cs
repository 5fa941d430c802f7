/*
 * Drives random camera moves. process counts a timer down; each time it runs out, it draws a new
 * interval and, with some probability, picks an action. The action is a roll or a zoom, drawn from
 * the weighted lists, and is sent to the world camera as an absolute or relative target with a
 * random duration.
 */
using UnityEngine;

public class RockNRoll : axMono
{
    [System.Serializable]
    public enum Action
    {
        Roll, Zoom
    }

    [System.Serializable]
    public class RockNRollAction : RandomRangeElementFloat
    {
        public Action Action;
    }

    [System.Serializable]
    public class Zoom : RandomRangeElementFloat
    {
        /// <summary>
        /// Target value or offset; which one depends on Absolute.
        /// </summary>
        public RandomFloat Range;
        public RandomFloat Duration;
        public bool Absolute = true;
    }

    [System.Serializable]
    public class Roll : RandomRangeElementFloat
    {
        public RandomFloat Range;
        public RandomFloat Duration;
        public bool Absolute = true;
    }

    [System.Serializable]
    public class RandomRangeAction : RandomRange<RockNRollAction>
    {
    }

    [System.Serializable]
    public class RandomRangeRoll : RandomRange<Roll>
    {
    }

    [System.Serializable]
    public class RandomRangeZoom : RandomRange<Zoom>
    {
    }

    [Header("Actions")]
    public RandomFloat ActionInterval;
    public RandomFloat ActionProbability;

    public RandomRangeAction SpecificActionProbability;

    [Header("Ranges")]
    public RandomRangeRoll RollRanges;
    public RandomRangeZoom ZoomRanges;

    [Header("Constraints")]
    Action CurrentAction;
    /// <summary>
    /// Countdown in seconds. It starts at zero, so the first call to process already rolls for an
    /// action.
    /// </summary>
    float Time;

    void generateNewAction()
    {
        Action ToPerform = SpecificActionProbability.get().Action;

        switch (ToPerform)
        {
            case Action.Roll:
                Roll rotation = RollRanges.get();
                // A relative entry adds to the current roll. For example, current roll 30 and
                // Range.Val 10 give a target of 40.
                float actualRotation = rotation.Absolute ? rotation.Range.Val : SGame.go.cam.World.getRoll() + rotation.Range.Val;
                SGame.go.cam.World.roll(actualRotation, rotation.Duration.Val);
                break;
            case Action.Zoom:
                Zoom zoom = ZoomRanges.get();
                // A relative zoom adds to the current multiplier, so 1.5 plus 0.2 gives 1.7.
                float actualZoom = zoom.Absolute ? zoom.Range.Val : SGame.go.cam.World.getZoom() + zoom.Range.Val;
                SGame.go.cam.World.zoom(actualZoom, zoom.Duration.Val);
                break;
        }
    }

    public void process()
    {
        Time -= com.time.td();
        if (Time <= 0)
        {
            // The timer is reset whether or not an action fires, so the probability is checked
            // once per interval.
            Time = ActionInterval.Val;
            if (ActionProbability.Prob)
            {
                generateNewAction();

            }
        }
    }
}
