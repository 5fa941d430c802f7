using UnityEngine;

/// <summary>
/// A pooled piece of debris (its mesh is given by MeshDebri): flies away from the explosion
/// centre, spins and shrinks away over Lifetime, then goes back to its pool.
/// </summary>
public class ObstacleDebri : Proto
{
    public float Lifetime = 1.0f;
    public float Spin = 360.0f;

    Vector3 Velocity;
    Vector3 AngularVelocity;
    Vector3 StartScale;
    float Time;

    /// <summary>
    /// Starts the flight: away from center at about force units per second, scaled up by
    /// initialScale at first.
    /// </summary>
    public void set(Vector3 center, float force, float initialScale)
    {
        Vector2 d = transform.position - center;
        if (d == Vector2.zero)
        {
            float a = Random.Range(0.0f, 2.0f * Mathf.PI);
            d = new Vector2(Mathf.Cos(a), Mathf.Sin(a));
        }

        Velocity = (Vector3)d.normalized * force * Random.Range(0.5f, 1.0f);
        AngularVelocity = new Vector3(Random.Range(-Spin, Spin), Random.Range(-Spin, Spin), Random.Range(-Spin, Spin));
        StartScale = transform.localScale * initialScale;
        transform.localScale = StartScale;
        Time = 0;
    }

    public override void process()
    {
        float td = com.time.td();
        Time += td;

        if (Time >= Lifetime)
        {
            remove();
            return;
        }

        transform.position += Velocity * td;
        transform.Rotate(AngularVelocity * td);
        transform.localScale = StartScale * (1.0f - Time / Lifetime);
    }
}
