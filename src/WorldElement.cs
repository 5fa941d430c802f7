/*
 * Base for world objects that seals the Proto lifecycle and forwards lifecycle calls to
 * element-prefixed virtual hooks, so subclasses extend behavior without skipping shared steps.
 * construct defaults Handle to this transform. process removes the element once the world reports
 * it has exited, and remove unregisters it from the world before the base removal. Handle is the
 * point used for exit checks and for screen and viewport positions.
 */
using UnityEngine;

/// <summary>
/// World element prototype.
/// This class may be generalized into a class of an element of any 2d world. Not only survival game.
/// </summary>
public class WorldElement: Proto {
    public Transform Handle;

    public virtual void elementConstruct() { }
    public virtual void elementBegin() { }
    public virtual void elementEnd() { }
    public virtual void elementProcess() { }
    public virtual void elementProcessFixed() { }

    public Vector2 screenPosition(Camera cam) {
        return cam.WorldToScreenPoint(Handle.position);
    }

    public Vector2 viewportPosition(Camera cam) {
        return cam.WorldToViewportPoint(Handle.position);
    }

    #region Proto overrides
    public sealed override void construct() { 
        if(Handle == null) {
            Handle = this.transform;
        }
        elementConstruct();        
    }
    public sealed override void begin() { 
        elementBegin();
    }
    public sealed override void end() { 
        elementEnd();
    }
    public sealed override void process() {
        elementProcess(); 
        if(SGame.world.elementDidExitTheWorld(this)){
            remove();
        }
    }
    public sealed override void processFixed() { 
        elementProcessFixed();
    }
    public sealed override void remove() {
        SGame.world.unregisterElement(this);
        base.remove();
    }
    #endregion
}
