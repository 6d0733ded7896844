/*
 * Acts when the player enters this trigger. In SchoolLevel the trigger's own name picks what
 * happens: a weapon is unlocked and its ammunition raised to a floor and saved, the current door's
 * closer is enabled, or the door is rescaled. In Home only the door closer is enabled. In every
 * scene it then enables the player's SpawnerAI and destroys itself, so each trigger acts once.
 */
using UnityEngine;

[System.Serializable]
public class SpawnAreaController : MonoBehaviour {
	
	public void  OnTriggerEnter ( Collider other  ){
		if (other . gameObject.tag == "Player")
		{
			if( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name =="SchoolLevel")
			{
				// Weapon pickups set WeaponState slots 1 to 4. Counts are only raised, never
				// lowered, so a larger stock is kept, and only the values that changed are written
				// to PlayerPrefs before Save.
				if (transform.name == "Pistol")
				{
					StaticVariables.tutor ++;
					StaticVariables.WeaponState[1] =1;
					if(StaticVariables.pistolBulletCount < 6){
						StaticVariables.pistolBulletCount = 6;
						PlayerPrefs.SetInt("pistolBulletCount",StaticVariables.pistolBulletCount);
					}
					if( StaticVariables.pistolBulletSet < 10){
						StaticVariables.pistolBulletSet = 10;
						PlayerPrefs.SetInt("pistolBulletSet" , StaticVariables.pistolBulletSet);
					}
					PlayerPrefs.Save();
				}
				else if(transform.name == "ShotGun")
				{
					StaticVariables.WeaponState[2] = 1;
					if(StaticVariables.shotgunBulletCount < 10){
						StaticVariables.shotgunBulletCount = 10;
						PlayerPrefs.SetInt("shotgunBulletCount",StaticVariables.shotgunBulletCount);
					}
					if( StaticVariables.shotgunBulletSet < 10){
						StaticVariables.shotgunBulletSet = 10;
						PlayerPrefs.SetInt("shotgunBulletSet" , StaticVariables.shotgunBulletSet);
					}
					PlayerPrefs.Save();
					// Unlike the pistol branch, the shotgun, rifle and machine gun branches also
					// enable the door closer.
					StaticVariables.CurrentDoor.GetComponent<DoorClose>().enabled = true;
				}
				else if(transform.name == "Rifle")
				{
					StaticVariables.WeaponState[3] = 1;
					if(StaticVariables.rifleBulletCount < 10){
						StaticVariables.rifleBulletCount = 10;
						PlayerPrefs.SetInt("rifleBulletCount",StaticVariables.rifleBulletCount);
					}
					if( StaticVariables.rifleBulletSet < 10){
						StaticVariables.rifleBulletSet = 10;
						PlayerPrefs.SetInt("rifleBulletSet" , StaticVariables.rifleBulletSet);
					}
					PlayerPrefs.Save();
					StaticVariables.CurrentDoor.GetComponent<DoorClose>().enabled = true;
				}
				else if(transform.name == "MachineGun")
				{
					StaticVariables.WeaponState[4] = 1;
					// The machine gun's clip holds 50; its spare sets have the same floor of 10 as
					// the other weapons'.
					if(StaticVariables.machinegunBulletCount < 50){
						StaticVariables.machinegunBulletCount = 50;
						PlayerPrefs.SetInt("machinegunBulletCount",StaticVariables.machinegunBulletCount);
					}
					if( StaticVariables.machinegunBulletSet < 10){
						StaticVariables.machinegunBulletSet = 10;
						PlayerPrefs.SetInt("machinegunBulletSet" , StaticVariables.machinegunBulletSet);
					}
					PlayerPrefs.Save();
					StaticVariables.CurrentDoor.GetComponent<DoorClose>().enabled = true;
				}
				else if( transform.name !="collidespecial")
				{
					StaticVariables.CurrentDoor.GetComponent<DoorClose>().enabled = true;
				}
				else if( transform.name =="collidespecial")
				{
					// A "collidespecial" trigger sets the door's z scale only when its tag also
					// matches, and it does not enable the closer.
					if( transform.tag == "collidespecial")
					{
						Vector3 doorScale = StaticVariables.CurrentDoor.transform.localScale;
						doorScale.z = 7.875952f;
						StaticVariables.CurrentDoor.transform.localScale = doorScale;
					}
				}
			}
			else if( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name =="Home")
				StaticVariables.CurrentDoor.GetComponent<DoorClose>().enabled = true;
				
			
			// Enabling SpawnerAI runs its OnEnable, which sets up the next wave from its stage
			// counter.
			GameObject.FindWithTag("Player").GetComponent<SpawnerAI>().enabled= true;
			Destroy(gameObject);
		}
	}
}
