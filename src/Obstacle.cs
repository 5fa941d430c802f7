using UnityEngine;

/// <summary>
/// A blocker on a tile. Its collider is tagged "Obstacle"; the wave's shield absorbs it by Damage
/// (it explodes into debris) or the wave dies.
/// </summary>
public class Obstacle : CellSubElement
{
    public int Damage = 1;
    public float DebriInitialScale = 1.0f;

    MeshFilter[] MeshFilters;

    /// <summary>
    /// Breaks every mesh of the obstacle into debris flying away from position at speed, then
    /// removes the obstacle.
    /// </summary>
    public void explode(Vector3 position, float speed)
    {
        foreach (MeshFilter meshFilter in MeshFilters)
        {
            ObstacleDebri[] debries = MeshDebri.explode<ObstacleDebri>(SGame.go.fx.ObstacleDebri.Cache, SGame.go.world.FxRoot, meshFilter.transform, meshFilter.mesh, 1);
            for (int i = 0; i < debries.Length; i++) debries[i].set(position, speed, DebriInitialScale);
        }

        SCom.go.sound.BlockerExplodes.play();

        remove();
    }

    public override void elementConstruct()
    {
        base.elementConstruct();

        MeshFilters = Handle.GetComponentsInChildren<MeshFilter>();
    }
}
