/*
 * Obstacle tile that uses a fixed prefab if one is set; otherwise it draws a random obstacle from
 * a range for the generator's current mode.
 */
using UnityEngine;

public class TileObstacleRange : TileObstacle
{
    public GElementsRange ObstacleRange;

    protected override void createSubElements()
    {
        if (ObstaclePrefab)
            createSubElement<Obstacle>(ObstaclePrefab, gPosition(Vector3.zero), lScale());
        else
            createSubElement<Obstacle>(ObstacleRange.getRandomElement<Proto>(SGame.go.world.Generator.Mode), gPosition(Vector3.zero), lScale());
    }
}
