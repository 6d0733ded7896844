using UnityEngine;

[System.Serializable]
public class BatEnemyInstantiator : MonoBehaviour
{
	
	public GameObject EnemeyObject;
	public GameObject[] positions;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			// The trigger's own tag picks its effect. One tag spawns an enemy at the first
			// position and grants a weapon; the other lets the bats loose, closes the current
			// door and enables the spawner.
			if(this.gameObject.tag.Equals("BaseBallWeapon"))
			{
				StaticVariables.tutor++;
				GameObject clone;
				clone = Instantiate(EnemeyObject, positions[0].transform.position, Quaternion.identity) as GameObject;
				
				//For Acquiring BaseBall Weapon														
				StaticVariables.WeaponState[5] =1;
				
				
			}
			else if (this.gameObject.tag.Equals("SpawnerEnemyBatCollider"))
			{
				StaticVariables.BatActionCollider = true;
				StaticVariables.CurrentDoor.GetComponent<DoorClose>().enabled= true;
				GameObject.Find("Willy_IN_Tpose").GetComponent<SpawnerAI>().enabled = true;
			}
			
			// The trigger destroys itself after any player contact, so it fires once.
			Destroy(this.gameObject);
		}
	}
}
