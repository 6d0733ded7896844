/*
 * Each frame, slides the object down 0.035 and along z by 0.06 until z reaches -27, then grows
 * ufolight's y scale by 1 per second until it passes 1.5.
 */
using UnityEngine;

public class ufo_school_intro : MonoBehaviour {

    public GameObject player;
    public GameObject ufolight;

    public virtual void Update() {
        if (transform.position.z < -27) {
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.035f, transform.position.z + 0.06f);
        } else if (ufolight.transform.localScale.y < 1.5f) {
            ufolight.transform.localScale = new Vector3(ufolight.transform.localScale.x, ufolight.transform.localScale.y + 1 * Time.deltaTime, ufolight.transform.localScale.z);
        }
    }
}
