/*
 * Turns off physics collisions among objects on layer 8, once at start.
 */
using UnityEngine;

[System.Serializable]
public class IgnoreCollision : MonoBehaviour{

   public virtual void Start (){
		Physics.IgnoreLayerCollision (8, 8, true);
	}

	public virtual void Update (){}
	
}
