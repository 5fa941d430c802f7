using UnityEngine;

/// <summary>
/// A one-shot effect: plays its clip (or lasts Duration without an Animation) and is removed
/// when it is over, back to its pool or destroyed.
/// </summary>
public class Explosion : Proto
{
    public Animation Animation;
    public string ClipName = "Explode";
    public float Duration = 1.0f;

    Vector3 InitialScale;
    float Time;
    bool Exploding;

    public void explode(float scale)
    {
        transform.localScale = InitialScale * scale;
        Time = 0;
        Exploding = true;

        if (Animation)
        {
            Animation.Stop();
            Animation.Play(ClipName);
        }
    }

    public override void construct()
    {
        InitialScale = transform.localScale;
    }

    public override void end()
    {
        Exploding = false;
    }

    public override void process()
    {
        if (Exploding)
        {
            Time += com.time.td();
            if (Animation ? !Animation.isPlaying : Time >= Duration)
            {
                remove();
            }
        }
    }
}
