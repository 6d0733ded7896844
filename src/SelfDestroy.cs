/*
 * Four seconds after Start, or as soon as the shared counter reaches 36, this object resets that
 * counter to zero, re-enables the player's rotation and movement components, and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SelfDestroy : MonoBehaviour {

public Transform  EnemyBat;
public GameObject  Player;
public bool  dltBat;
public void  Start (){
StartCoroutine(destroyBats());
}

	public void  Update (){
		if (StaticVariables.ActivateWilly >= 36 || dltBat)
		{
			StaticVariables.ActivateWilly =0;
			Player.gameObject.GetComponent<mouseRotation>().enabled = true;
			Player.gameObject.GetComponent<PlayerMovement>().enabled = true;
			Destroy(gameObject);
		}
	}

	public IEnumerator  destroyBats (){
		yield return new WaitForSeconds(4);
		dltBat = true;
	}
	
}
