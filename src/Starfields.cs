using UnityEngine;

/// <summary>
/// The background: the Starfield2D fields under it, filled when it first comes on and by fill().
/// </summary>
public class Starfields : axMono
{
    void Awake()
    {
        fill();
    }

    public void fill()
    {
        foreach (Starfield2D field in GetComponentsInChildren<Starfield2D>())
            field.fill();
    }

    /// <summary>
    /// Pushes the stars within radius of center out to the radius; the nearer a star, the slower
    /// it drifts back (Star).
    /// </summary>
    public void explode(Vector3 center, float radius)
    {
        foreach (Star star in GetComponentsInChildren<Star>())
        {
            Vector2 d = star.position() - center;
            float distance = d.magnitude;
            if (distance < radius)
                star.explodeShift(d.normalized * (radius - distance), 1.0f - distance / radius);
        }
    }
}
