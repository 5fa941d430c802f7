/*
 * Obstacle tile. When expansion starts, it creates the default obstacle at the group's centre,
 * then finds every Obstacle under Group and expands each one, including any that subclasses
 * created.
 */
using UnityEngine;

public class TileObstacle : CellComplexElement
{
    public Obstacle ObstaclePrefab;

    Obstacle[] Obstacles;

    protected Obstacle createDefaultObstacle(Vector3 position, float scale)
    {
        if (ObstaclePrefab)
        {
            return createSubElement<Obstacle>(ObstaclePrefab, position, scale);
        }
        else
        {
            Debug.LogWarning("No default Obstacle specified.");
            return null;
        }
    }

    protected override void createSubElements()
    {
        createDefaultObstacle(gPosition(Vector3.zero), lScale());
    }

    protected override void expandStart()
    {
        // Runs the base first, because that is where createSubElements spawns the obstacles the
        // search below has to find.
        base.expandStart();

        Obstacles = Group.gameObject.GetComponentsInChildren<Obstacle>();
        for (int i = 0; i < Obstacles.Length; ++i)
        {
            Obstacles[i].expand();
        }
    }
}
