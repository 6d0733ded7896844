/*
 * Keeps the second camera disabled until this object's renderer becomes visible to a camera, then
 * enables it and sets the shared static visibled flag.
 */
using UnityEngine;
[System.Serializable]
public class Visbility : MonoBehaviour {
    public static bool visibled;
    public Camera SecondCam;

    public virtual void Start()
    {
        SecondCam.enabled = false;
    }

    public virtual void Update()
    {
        if (GetComponent<Renderer>().isVisible)
            print("find.render...");
    }

    public virtual void OnBecameVisible()
    {
        SecondCam.enabled = true;
        visibled = true;
    }
}
