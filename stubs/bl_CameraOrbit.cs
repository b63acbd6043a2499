// Stand-in for bl_CameraOrbit, an outside orbit-camera component: while enabled it keeps its
// camera circling Target at `distance`, turned by x (yaw) and y (pitch), which the horizontal and
// vertical input move. Only the members the game's scripts write are here.
using UnityEngine;

public class bl_CameraOrbit : MonoBehaviour
{
    public Transform Target;
    public bool isSwitchingTarget;
    public float x;
    public float y;
    public float distance = 30f;
    public float horizontal;
    public float vertical;
    public float LastDistance;
    public float lastHorizontal;
    public bool LastHaveInput;
    public float currentFog;
    public bool canFogControl;
    public bool FadeOnStart;
    public Vector3 CurrentPosition;
    public Quaternion CurrentRotation = Quaternion.identity;

    public float Distance { get { return distance; } set { distance = value; } }

    public Transform Transform { get { return transform; } }

    void LateUpdate()
    {
        if (isSwitchingTarget || Target == null)
        {
            return;
        }
        x += horizontal;
        y += vertical;
        lastHorizontal = horizontal;
        LastDistance = distance;
        CurrentRotation = Quaternion.Euler(y, x, 0f);
        CurrentPosition = Target.position + CurrentRotation * new Vector3(0f, 0f, -distance);
        transform.rotation = CurrentRotation;
        transform.position = CurrentPosition;
    }
}
