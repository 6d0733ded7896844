/*
 * Each frame, turns this pivot forward or backward from the joystick's vertical direction and
 * leaves the other rotation axes as they are.
 */
using System;
using UnityEngine;

[Serializable]
public class CamarPivotControler : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Pulling down (negative y) turns the pivot 180 degrees.
        if (Joystick.position.y < 0)
        {
            transform.localEulerAngles = new Vector3(
                transform.localEulerAngles.x,
                180,
                transform.localEulerAngles.z);
        }
        else
        {
            transform.localEulerAngles = new Vector3(
                transform.localEulerAngles.x,
                0,
                transform.localEulerAngles.z);
        }
    }
}
