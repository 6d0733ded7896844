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
        // Turns the pivot to face backward (yaw 180) while the joystick is pulled down; otherwise
        // yaw is 0.
        if (Joystick.position.y < 0)
        {
            var y_1 = 180;
            Vector3 vector3_1;
            transform.localEulerAngles = vector3_1 = new Vector3(
                transform.localEulerAngles.x,
                y_1,
                transform.localEulerAngles.z);
        }
        else
        {
            var y = 0;
            Vector3 vector3;
            transform.localEulerAngles = vector3 = new Vector3(
                transform.localEulerAngles.x,
                y,
                transform.localEulerAngles.z);
        }
    }
}
