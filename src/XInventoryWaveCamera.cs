/*
 * Camera for the inventory's wave view. process2 keeps its chase group on the wave's x and y while
 * a wave exists, and leaves its own depth alone. The switch group takes a separate offset, the
 * camera takes an absolute roll, and reset zeroes both.
 */
using UnityEngine;

public class XInventoryWaveCamera : Proto
{
    public Transform ChaseGroup;
    public Transform SwitchGroup;

    Camera Camera;

    public void reset()
    {
        offsetSwitchGroup(Vector2.zero);
        setRoll(0);
    }

    // Transforms
    public void offsetSwitchGroup(Vector2 o)
    {
        // Keeps the current z and replaces only x and y.
        SwitchGroup.localPosition = new Vector3(o.x, o.y, SwitchGroup.localPosition.z);
    }

    public Vector2 switchGroupOffset()
    {
        return new Vector2(SwitchGroup.localPosition.x, SwitchGroup.localPosition.y);
    }

    public void setRoll(float angle) // angle is absolute
    {
        Camera.transform.localRotation = Quaternion.Euler(Camera.transform.localRotation.x, Camera.transform.localRotation.y, angle);
    }

    public float getRoll()
    {
        return Camera.transform.localRotation.eulerAngles.z;
    }

    public Camera cam()
    {
        return Camera;
    }

    void chaseWave()
    {
        Vector3 wPos = SGame.world.el.Wave.Handle.position;
        // Keeps its own z, unlike the world camera, which also takes the wave's depth.
        ChaseGroup.position = new Vector3(wPos.x, wPos.y, ChaseGroup.position.z);
    }

    public override void construct()
    {
        // Finds the camera among the children; setRoll, getRoll and cam all depend on this having
        // run.
        Camera = GetComponentInChildren<Camera>();
    }

    public override void process2()
    {
        // Chase the wave only while it exists
        if (SGame.world.el.Wave)
        {
            chaseWave();
        }
    }
}
