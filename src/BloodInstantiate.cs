/*
 * Draws an on-screen button that, on each click, spawns a copy of the blood prefab at this
 * object's position and rotation.
 */
using UnityEngine;
[System.Serializable]
public class BloodInstantiate : MonoBehaviour {

    public Transform blood;
    public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}
    public virtual void OnGUI() 
    {
        if (GUI.Button(new Rect(10, 10, 100, 80), "instatiate"))
            Instantiate(blood, this.transform.position, this.transform.rotation);
    }
}
