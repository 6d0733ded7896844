using System;
using UnityEngine;

/// <summary>
/// Each time this component is enabled, the door toggles between the position from Awake and the
/// last position it was moved from. It then disables itself, so it must be re-enabled to toggle
/// again.
/// </summary>
[Serializable]
public class DoorCloseSecondLevel : MonoBehaviour
{
    public float oldTransform;
    public bool DoorClose;
    public float prevsPos;
    public bool specialDoor;
    public bool typeTwo;

    public virtual void Awake()
    {
        // typeTwo doors slide along z, and the others along x. This is the home position, captured
        // before anything moves the door.
        if (!typeTwo) oldTransform = transform.position.x;
        else oldTransform = transform.position.z;
    }

    public virtual void OnEnable()
    {
        if (!specialDoor)
        {
            if (!this.DoorClose)
            {
                if (!typeTwo)
                {
                    // Saves the current position so the next enable can move the door back to it.
                    prevsPos = transform.position.x;
                    var x_6 = oldTransform;
                    Vector3 vector3_5;
                    transform.position = vector3_5 = new Vector3(
                        x_6,
                        transform.position.y,
                        transform.position.z);
                }
                else
                {
                    prevsPos = transform.position.z;
                    var z_1 = oldTransform;
                    Vector3 vector3_1;
                    transform.position = vector3_1 = new Vector3(
                        transform.position.x,
                        transform.position.y,
                        z_1);
                }

                this.DoorClose = true;
            }
            else
            {
                if (!typeTwo)
                {
                    var x_7 = prevsPos;
                    Vector3 vector3_6;
                    transform.position = vector3_6 = new Vector3(
                        x_7,
                        transform.position.y,
                        transform.position.z);
                }
                else
                {
                    var z_2 = prevsPos;
                    Vector3 vector3_2;
                    transform.position = vector3_2 = new Vector3(
                        transform.position.x,
                        transform.position.y,
                        z_2);
                }

                this.DoorClose = false;
            }
        }
        else
        {
            // specialDoor always returns to the home position and never toggles back.
            if (!typeTwo)
            {
                prevsPos = transform.position.x;
                var x_8 = oldTransform;
                Vector3 vector3_7;
                transform.position = vector3_7 = new Vector3(
                    x_8,
                    transform.position.y,
                    transform.position.z);
            }
            else
            {
                prevsPos = transform.position.z;
                var z_3 = oldTransform;
                Vector3 vector3_3;
                transform.position = vector3_3 = new Vector3(
                    transform.position.x,
                    transform.position.y,
                    z_3);
            }

            this.DoorClose = true;
        }

        // Disabling here makes the next enable run OnEnable again.
        enabled = false;
    }
}
