/*
 * Spins the object about its local y axis at 120 degrees per second, independent of frame rate.
 */
using UnityEngine;
[System.Serializable]
public class FanRotation : MonoBehaviour {
	
    public virtual void Start () 
    {
	}

    public virtual void Update()
    {
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, (120 * Time.deltaTime) + transform.localEulerAngles.y, transform.localEulerAngles.z);
    }
}
