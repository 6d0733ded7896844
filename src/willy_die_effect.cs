using UnityEngine;

public class willy_die_effect : MonoBehaviour
{
	private GameObject cameraObj;

	public willy_die_effect ()
	{
	}

	//called when willy respawns to undo any die effects
	public void disable_die_effects()
	{
		Time.timeScale = 1f;

		cameraObj = GameObject.Find("Main Camera");
		cameraObj.GetComponent<GrayscaleEffect>().enabled = false; 
	}


	// called when willy dies
	public void enable_die_effects()
	{
		MonoBehaviour.print("willy dead effect");
		// Global setting: every Time.deltaTime-driven motion slows to 0.3x until
		// disable_die_effects resets it.
		Time.timeScale = 0.3f;

		// Needs an active object named "Main Camera" carrying GrayscaleEffect, otherwise this
		// throws.
		cameraObj = GameObject.Find("Main Camera");
		cameraObj.GetComponent<GrayscaleEffect>().enabled = true; 
	}
}
