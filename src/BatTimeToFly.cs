/*
 * Makes a bat take off after a short random delay once StaticVariables.BatActionCollider is set,
 * then hands control to WayPointAI when EnablebatAI runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BatTimeToFly : MonoBehaviour
{
	[System.NonSerialized]
	public static bool ActivateBatAI;
	public bool singleCall;
	public float waitSecond;
	
	public void  Start ()
	{
		// The random delay staggers the bats' take-off.
		waitSecond = Random.Range(0.01f, 0.1f);
	}
	
	public void Update()
	{
		if(StaticVariables.BatActionCollider)
		{
			if(!singleCall)
			{
				// Ensures the coroutine starts only once.
				singleCall = true;
				StartCoroutine(callWait());
				
				
				
				
			}
		}
		
		
	}
	
	public IEnumerator  callWait ()
	{
		yield return new WaitForSeconds (waitSecond);
		GetComponent<Animator>().SetBool("ToFly",true);
		
		
	}
	
	
	
	public void  EnablebatAI ()
	{
		gameObject.GetComponent<WayPointAI>().enabled= true;
		enabled= false;
	}
}
