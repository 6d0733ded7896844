/*
 * Each time the component is enabled it swaps the door between the rotation captured in Awake and
 * the one it had before, then disables itself so it acts once per enable.
 */
using UnityEngine;
[System.Serializable]

public class DoorClose : MonoBehaviour {
    public float oldTransform;
    public bool oldTrans=false;
    public float prevsPos=0;
    public bool specialDoor=false;
    public Vector3 oldRotation;
    public Vector3 prevRotation;
    public virtual void Awake()
    {
        oldRotation = transform.eulerAngles;
    }
    public virtual void OnEnable()
    {

        if (!oldTrans)
        {
            prevRotation = transform.eulerAngles;
            transform.eulerAngles = oldRotation;
            oldTrans = true;
        }
        else 
        {
            transform.eulerAngles = prevRotation;
            oldTrans = false;
        }
        this.enabled = false;
    }
}
