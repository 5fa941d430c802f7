using UnityEngine;

/// <summary>
/// A rectangle of Size centred on the field, kept filled with Count stars; a star that leaves it
/// is removed and a new one takes its place.
/// </summary>
public class Starfield2D : axMono
{
    public Star StarPrefab;
    public int Count = 50;
    public Vector2 Size = new Vector2(100.0f, 100.0f);
    public RandomFloat StarScale = new RandomFloat(1.0f, 1.0f);

    public void fill()
    {
        Proto.clearGroup(transform);
        for (int i = 0; i < Count; i++)
            addStar();
    }

    public bool contains(Star star)
    {
        return rect().Overlaps(star.rect());
    }

    public void removeStar(Star star)
    {
        star.remove();
        addStar();
    }

    Rect rect()
    {
        return new Rect(transform.position.x - Size.x / 2, transform.position.y - Size.y / 2, Size.x, Size.y);
    }

    void addStar()
    {
        Vector3 position = transform.position + new Vector3(Random.Range(-Size.x / 2, Size.x / 2), Random.Range(-Size.y / 2, Size.y / 2), 0);
        Star star = com.go.instantiate<Star>(StarPrefab.gameObject, position);
        star.transform.parent = transform;
        star.scale(StarScale.Val);
        star.initialize(this);
    }
}
