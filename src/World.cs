/*
 * Holds the runtime game world: the current wave, fades for two light colors, a pause flag that
 * gates the world generator, and a registry of cell elements. update must be called regularly. It
 * runs the generator only while the world is unpaused, but it advances both light fades every
 * call. Waves, environment pieces and explosions are parented under scene roots reached through
 * SGame.go.world, so clearEnvironment can remove the environment and effects together.
 */
using UnityEngine;
using System.Collections.Generic;

public class World {
    public class Elements {
        public XWave Wave;
    }

    axI.LerpColor IColorWorldLight;
    axI.LerpColor IColorObstaclesLight;

    /// <summary>
    /// Starts true, so the generator does not run until pause(false) is called.
    /// </summary>
    bool Paused = true;
    /// <summary>
    /// Keeps only registered elements that carry a CellElement component.
    /// </summary>
    ElementsClass<CellElement> Cells = new ElementsClass<CellElement>();

    public Elements el = new Elements();

    /// <summary>
    /// Both getters read the light's live color, so each fade starts from whatever color the light
    /// currently has.
    /// </summary>
    public World() {
        IColorWorldLight = new axI.LerpColor(
            (v) => { SGame.go.lgt.World.handle().color = v; },
            () => { return SGame.go.lgt.World.handle().color; });
        IColorObstaclesLight = new axI.LerpColor(
            (v) => { SGame.go.lgt.Obstacles.handle().color = v; },
            () => { return SGame.go.lgt.Obstacles.handle().color; });
    }

    public void update() {
        if (!Paused) {
            SGame.go.world.Generator.work();
        }
        IColorWorldLight.process();
        IColorObstaclesLight.process();
    }

    public void pause(bool doPause) {
        Paused = doPause;
    }

    #region World Generator API
    /// <summary>
    /// An element has left once its handle is below the environment end marker on the world Y axis;
    /// WorldElement.process removes it at that point.
    /// </summary>
    public bool elementDidExitTheWorld(WorldElement e) {
        return e.Handle.position.y < SGame.go.cam.World.EnvironmentEnd.position.y;
    }
    #endregion

    /// <summary>
    /// Keeps at most one wave, destroying any previous one first. Demo mode is set before
    /// initialize, and the flight distance is set after the wave is parented under WaveRoot.
    /// </summary>
    public XWave createXWave(XWave prefab, bool demoMode, float initialFlightDistance = 0) {
        destroyXWave();
        el.Wave = com.go.instantiate<XWave>(prefab.gameObject, SGame.go.world.WaveStartPosition.position);
        el.Wave.setDemoMode(demoMode);
        el.Wave.initialize();
        el.Wave.transform.parent = SGame.go.world.WaveRoot;
        el.Wave.setFlightDistance(initialFlightDistance);
        return el.Wave;
    }

    /// <summary>
    /// Does nothing when no wave exists. Clearing the reference makes el.Wave checks elsewhere fail
    /// afterward.
    /// </summary>
    public void destroyXWave() {
        if(el.Wave != null) {
            GameObject.Destroy(el.Wave.gameObject);
            el.Wave = null;
        }
    }

    public void addEnvironment(axMono e) {
        e.transform.parent = SGame.go.world.EnvironmentRoot;
    }

    public void clearEnvironment() {
        clearGroup(SGame.go.world.EnvironmentRoot);
        clearGroup(SGame.go.world.FxRoot);
    }

    /// <summary>
    /// Reuses an explosion from the prefab's Cache when it has one, otherwise instantiates a new
    /// one. Either way the explosion is placed under FxRoot, so clearEnvironment removes it.
    /// </summary>
    public void explode(Explosion prefab, float explosionScale, Vector3 position) {
        Explosion explosion =  null;
        if(prefab.Cache) {
            explosion = prefab.Cache.get<Explosion>(position);
        } else {
            explosion = com.go.instantiate<Explosion>(prefab.gameObject, position);
        }
        explosion.transform.parent = SGame.go.world.FxRoot;
        explosion.explode(explosionScale);
    }

    /// <summary>
    /// The 2D overload places the explosion at the depth of FxRoot.
    /// </summary>
    public void explode(Explosion prefab, float explosionScale, Vector2 position) {
        explode(prefab, explosionScale, new Vector3(position.x, position.y, SGame.go.world.FxRoot.position.z));
    }

    /// <summary>
    /// Register cell element in a generator.
    /// </summary>
    public void registerElement(WorldElement e) {
            Cells.add(e);
    }

    /// <summary>
    /// Unregister cell element from a generator.
    /// </summary>
    public void unregisterElement(WorldElement e) {
            Cells.remove(e);
    }

    /// <summary>
    /// Unregister all cell elements in a generator 
    /// </summary>
    public void unregisterAllElements() {
        Cells.clear();
    }

    void clearGroup(Transform group) {
        Proto.clearGroup(group);
        com.go.clearGroup(group);
    }

    /// <summary>
    /// Registry filtered by component type. add and remove look up T on the element's GameObject
    /// and skip elements that lack it. remove drops one matching entry, and add does not check for
    /// duplicates.
    /// </summary>
    class ElementsClass<T> where T: CellElement {
        List<T> Elements = new List<T>();

        public void add(WorldElement element) {
            T e = element.gameObject.GetComponent<T>();
            if(e != null) {
                Elements.Add(e);
            }
        }

        public void remove(WorldElement element) {
            T e = element.gameObject.GetComponent<T>();
            if (e != null) {
                Elements.Remove(e);
            }
        }

        public void clear() {
            Elements.Clear();
        }
    }
}
