/*
 * Handles an enemy's death: dieEvent lowers the shared live-enemy count, releases the attack lock,
 * turns off navigation and collision, re-activates the game controller, and then sinks the body a
 * little each frame until it destroys it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PublicEnemyAI : MonoBehaviour {

	public bool WillyCAnHitEnemy;
	public float WillyangleDot;
	public void  Start (){
		WillyangleDot = 150;
		}
	public IEnumerator  dieEvent (){
	Time	.	timeScale = 1;
		WillyangleDot = 150;
		StaticVariables.EnemyNo_Instatntiate--;
		// The count is held at zero, so a second death call cannot push it negative.
		if(StaticVariables.EnemyNo_Instatntiate < 0)
		StaticVariables.EnemyNo_Instatntiate =0;
		StaticVariables.LockAttackingEnemy = false;
		NavMeshAgent agent  = GetComponent<NavMeshAgent>();
	
		agent.enabled = false;
		GetComponent<Collider>().enabled = false;
		StaticVariables.GameController.SetActive(true);
		float time = 0;
		for(;;)
		{
			
			yield return null;
			Vector3 position = transform.position;
			position.y = position.y - 0.00008f;
			transform.position = position;
			// The timer grows at half of real time, so it passes 0.4 after about 0.8 seconds.
			time = time + Time.deltaTime * 0.5f;
			if ( time > 0.4f ) 
			Destroy (gameObject);
			
		}

	}
	
}
