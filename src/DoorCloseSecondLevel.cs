/*
 * Moves a door along x, or along z when typeTwo is set, every time the component is enabled. Awake
 * records the starting coordinate. Each OnEnable then either saves the current coordinate and
 * snaps back to the start, or returns to the saved coordinate. It then disables itself, so the
 * next enable does the next step. A specialDoor always snaps back to the start and never returns.
 */
using System;
using UnityEngine;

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
        // Read once, so the start is wherever the door sits when the object first wakes.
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
                    // Saves the current coordinate before snapping back; for example, a door moved
                    // from x = 2 to x = 5 goes back to 2, and the next enable returns it to 5.
                    prevsPos = transform.position.x;
                    transform.position = new Vector3(
                        oldTransform,
                        transform.position.y,
                        transform.position.z);
                }
                else
                {
                    prevsPos = transform.position.z;
                    transform.position = new Vector3(
                        transform.position.x,
                        transform.position.y,
                        oldTransform);
                }

                this.DoorClose = true;
            }
            else
            {
                if (!typeTwo)
                {
                    transform.position = new Vector3(
                        prevsPos,
                        transform.position.y,
                        transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(
                        transform.position.x,
                        transform.position.y,
                        prevsPos);
                }

                this.DoorClose = false;
            }
        }
        else
        {
            if (!typeTwo)
            {
                prevsPos = transform.position.x;
                transform.position = new Vector3(
                    oldTransform,
                    transform.position.y,
                    transform.position.z);
            }
            else
            {
                prevsPos = transform.position.z;
                transform.position = new Vector3(
                    transform.position.x,
                    transform.position.y,
                    oldTransform);
            }

            this.DoorClose = true;
        }

        enabled = false;
    }
}
