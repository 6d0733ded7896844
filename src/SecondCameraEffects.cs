/*
 * Holds a reference to a door object; its Unity message methods are empty and do nothing.
 */
using UnityEngine;
[System.Serializable]
public class SecondCameraEffects : MonoBehaviour {

    public GameObject Door;
    public virtual void OnEnable()
    {
    }

    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
}
