using UnityEngine;

/// <summary>
/// The diamond drop: the Player walking into it picks it up as one gem.
/// </summary>
[System.Serializable]
public class DiamondPickup : MonoBehaviour{

    public virtual void OnTriggerEnter(Collider WhoCollide){
        if(WhoCollide.gameObject.tag=="Player"){
			// AddDiamonds saves the count and shows it in both gem texts.
			WhoCollide.gameObject.GetComponent<PlayerDetection>().AddDiamonds(1);
			Destroy(this.gameObject);
        }
    }
}
