/*
 * Hides this object and activates the assigned main camera object when AnimationEnd is called.
 */
using UnityEngine;
[System.Serializable]
public class FirstDoor_AnimationEnd : MonoBehaviour {
    public GameObject MainCam;
    public virtual void AnimationEnd()
    {
        gameObject.SetActive(false);
        MainCam.SetActive(true);
    }
}
