/*
 * Restores player energy when an object tagged Player enters this trigger. It spawns a heat effect
 * that lasts one second, adds 5 to the shared energy and raises the energy bar UI by 5 units. At
 * 100 or more, energy is clamped to 100 and the bar's y is pinned at 0. The pack destroys itself
 * 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class HealthPack : MonoBehaviour{
	
	public RectTransform EnergyLevel;
	public GameObject heat_effect;

	public virtual void OnEnable (){}

    public virtual void OnTriggerEnter(Collider WhoCollide){
        if(WhoCollide.gameObject.tag=="Player"){

            GameObject heatProc;
			heatProc =(GameObject)Instantiate (heat_effect,transform.position,Quaternion.identity);
			Destroy (heatProc,1);
			
			StaticVariables.WillyEnergy += 5;

            if (StaticVariables.WillyEnergy >= 100) {
				StaticVariables.WillyEnergy = 100;
				StaticVariables.EnergyLevel.anchoredPosition = new Vector2 (StaticVariables.EnergyLevel.anchoredPosition.x, 0);
			} else {
				StaticVariables.EnergyLevel.anchoredPosition = new Vector2 (StaticVariables.EnergyLevel.anchoredPosition.x, StaticVariables.EnergyLevel.anchoredPosition.y + 5);
			}
			Destroy(this.gameObject,.1f);
			
        }
    }
	/// <summary>
	/// Hides the pack five seconds after it is started as a coroutine.
	/// </summary>
	public virtual IEnumerator waitToDisable() {
        yield return new WaitForSeconds(5);
		this.gameObject.SetActive(false);
    }
}
