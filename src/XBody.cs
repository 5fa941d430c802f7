/*
 * Moves and rotates its transform in local space. move adds an offset, and the yaw methods read or
 * replace only the Z Euler angle.
 */
using UnityEngine;

public class XBody : axMono {
    public void move(Vector2 d) {
        transform.localPosition += (Vector3)d;
    }

    public float yaw(){
        return transform.localRotation.eulerAngles.z;
    }

    public void setYaw(float yaw){
        transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x,
            transform.localRotation.eulerAngles.y,
            yaw
        );
    }
}
