/*
 * Spawns waves of enemies around this object. Each OnEnable uses the scene and the SpawnerTough
 * stage to set the total to spawn, the number per wave and a randomActive code that picks
 * EnemyArray prefabs, then moves to the next stage. Update starts a wave whenever the shared
 * live-enemy count is zero, then places up to SpawnCount enemies on "Spawnable" ground, at most
 * one per frame. When the total is reached and one enemy is left, it shuts itself off through
 * DisableSpwaner. In a graveyard with the fire globe active, each new enemy stays hidden while a
 * spark moves to it, and delayFunc shows it again.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class SpawnerAI : MonoBehaviour {
	public GameObject[] EnemyArray;
	public int WhichEnemy = 0;
	public bool m_IsSpawning = false;
	public int SpawnCount;
	public int m_CurrentSpawnCount = 0;
	/// <summary>
	/// Set when a wave starts at zero enemies and cleared on the next spawn, so each drop of the
	/// count to zero starts only one wave.
	/// </summary>
	public bool ToughChanger;
	public int EnemySpawnedNo;
	public int TotalEnemySpawned;
	public int SpawnerTough;
	
	/// <summary>
	/// Codes 11 to 19 draw from a range or set of EnemyArray slots in Update; any other value is
	/// used directly as the index.
	/// </summary>
	public int randomActive;
	public int maxEnemy;
	public bool isGraveYard;
	public Transform FireGlobe;
	public GameObject spark;
	/// <summary>
	/// Stops further spawns while a spark-revealed enemy is still hidden.
	/// </summary>
	public bool yieldOn;
	
	public GameObject newNPC;
	public GameObject enemy_spawner_obj;	

	public bool once_flag;
	public void OnEnable()
	{
		
			yieldOn = false;
		// This is the exclusive upper bound for codes 15, 18 and 19; with 7 prefabs, code 15 draws
		// index 4 to 6.
		maxEnemy = EnemyArray.Length;
		if( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name =="Home")
		{
			switch(SpawnerTough)
			{
				case 0:
					TotalEnemySpawned = 4;
					randomActive = 0;
					SpawnCount = 2;
					break;
				case 1:
					TotalEnemySpawned = 8;
					randomActive = 11;
					SpawnCount = 2;
					break;
			}
		}
		else if( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name =="SchoolLevel")
		{
			switch(SpawnerTough)
			{
				case 0:
					TotalEnemySpawned = 4;
					randomActive = 0;
					SpawnCount = 2;
					break;
				case 1:
					TotalEnemySpawned = 3;
					randomActive = 3;
					SpawnCount = 3;
					break;
				case 2:
					TotalEnemySpawned = 6;
					randomActive = 11;
					SpawnCount = 3;
					break;
				case 3:
					TotalEnemySpawned = 9;
					randomActive = 14;
					SpawnCount = 3;
					break;
				case 4:
					TotalEnemySpawned = 4;
					randomActive = 5;
					SpawnCount = 2;
					break;
				case 5:
					TotalEnemySpawned = 12;
					randomActive = 17;
					SpawnCount = 3;
					break;
				case 6:
					TotalEnemySpawned = 6;
					randomActive = 15;
					SpawnCount = 3;
					break;
				case 7:
					TotalEnemySpawned = 12;
					randomActive = 2;
					SpawnCount = 3;
					break;
				case 8:
					TotalEnemySpawned = 9;
					randomActive = 17;
					SpawnCount = 3;
					break;
				case 9:
					TotalEnemySpawned = 15;
					randomActive = 18;
					SpawnCount = 3;
					break;
				case 10:
					TotalEnemySpawned = 12;
					randomActive = 18;
					SpawnCount = 3;
					break;
				case 11:
					TotalEnemySpawned = 18;
					randomActive = 19;
					SpawnCount = 3;
					break;
			}
		}
		else if( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name =="Graveyard")
		{
			switch (SpawnerTough)
			{
				case 0:
					TotalEnemySpawned = 6;
					// The integer Random.Range excludes its maximum, so this gives 3 to 6, used
					// directly as an index.
					randomActive = Random.Range(3,7);
					SpawnCount = 3;
					break;
				case 1:
				case 2:
				case 3:
					TotalEnemySpawned = 9;
					randomActive = 15;
					SpawnCount = 3;
					break;
				case 4:
					TotalEnemySpawned = 12;
					randomActive = 2;
					SpawnCount = 3;
					break;
				case 5:
					FireGlobe.gameObject.SetActive(true);
					TotalEnemySpawned = 15;
					randomActive = 19;
					SpawnCount = 3;
					break;
			}
		}
		else if( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name =="Hell")
		{
			print("SpawnerTough"+SpawnerTough);
			switch (SpawnerTough)
			{
				case 0:
					FireGlobe.gameObject.SetActive(true);
					TotalEnemySpawned = 15;
					randomActive = 19;
					SpawnCount = 3;
					break;
			}
		}
		// The stage moves on after setup, so the next enable uses the next case; a stage with no
		// matching case keeps whatever the fields last held.
		SpawnerTough ++;
	}

	public void DisableSpwaner()
	{
		// SpawnerTough was already increased in OnEnable, so these checks see the finished stage
		// plus one; finishing SchoolLevel stage 2 is checked as 3.
		EnemySpawnedNo = 0;
                randomActive=11;
		if( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name =="SchoolLevel")
		{
			if ( SpawnerTough == 3 || SpawnerTough == 4 || SpawnerTough == 6)
			StaticVariables.CurrentDoor.GetComponent<DoorClose>().enabled = true;
		}
		else if( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name =="Home")
		{
			if ( SpawnerTough == 1)
			StaticVariables.CurrentDoor.GetComponent<DoorClose>().enabled = true;
		}
		TotalEnemySpawned =0;
	}

	public void  Update (){
		if (!ToughChanger && StaticVariables.EnemyNo_Instatntiate == 0)	//Changing enemy spawning
		{
			m_IsSpawning = true;
			m_CurrentSpawnCount = 0;
			ToughChanger=true;
		}

		print("my check Name : "+m_IsSpawning + "   cool  :"+m_CurrentSpawnCount+"SpawnCount   :   "+ SpawnCount+"   &!yieldOn    :  "+yieldOn+"   StaticVariables.EnemyNo_Instatntiate   : "+StaticVariables.EnemyNo_Instatntiate);
		if (m_IsSpawning  && m_CurrentSpawnCount < SpawnCount && !yieldOn)
		{
			// Tries up to 50 random points within 5 units, each cast down from 1 unit above; the
			// first hit on a Spawnable collider is used.
			for (var i = 0; i < 50; i++)
			{
				var randomPoint = transform.position + Random.insideUnitSphere * 5; 
				randomPoint.y= transform.position.y;
				RaycastHit hit;
				if (Physics.Raycast(randomPoint + new Vector3(0,1,0), Vector3.down, out hit, 10))//Really close
				{
					if (hit.collider.tag == "Spawnable")
					{
						print("Collider Name : "+hit.collider.name);
						// The end check runs before spawning. Once every enemy has been placed and
						// exactly one is alive, outside the graveyard the hit ground object is
						// destroyed, while in the graveyard the fire globe is hidden.
						if( EnemySpawnedNo >= TotalEnemySpawned && StaticVariables.EnemyNo_Instatntiate ==1)
						{
							StaticVariables.SpawnerActive = false;
							if( !isGraveYard)
							Destroy(hit.collider.gameObject);
							else
							{
								if(FireGlobe.gameObject.activeSelf == true)
								FireGlobe.gameObject.SetActive(false);
							}
							DisableSpwaner();
							enabled = false;
							break;
						}
						GameObject enemyPrefab;
						if (randomActive == 11)
							enemyPrefab = EnemyArray[Random.Range(0,2)];
						else if( randomActive ==12)
						{
							if( Random.Range(0,2) == 0)
							enemyPrefab = EnemyArray[0];
							else
							enemyPrefab = EnemyArray[2];
						}
						else if( randomActive ==13)
						{
							if( Random.Range(0,2) == 0)
							enemyPrefab = EnemyArray[1];
							else
							enemyPrefab = EnemyArray[2];
						}
						else if( randomActive ==14)
							enemyPrefab = EnemyArray[Random.Range(0,3)];
						else if( randomActive ==15)
							enemyPrefab = EnemyArray[Random.Range(4,maxEnemy)];
						else if( randomActive ==16)
						{
							// Each test rolls again, so the three slots come up with chances of
							// 1/3, 2/9 and 4/9.
							if( Random.Range(0,3) == 0)
							enemyPrefab = EnemyArray[0];
							else if( Random.Range(0,3) == 1)
							enemyPrefab = EnemyArray[4];
							else
							enemyPrefab = EnemyArray[6];
						}
						else if( randomActive ==17)
						{
							if( Random.Range(0,3) == 0)
							enemyPrefab = EnemyArray[1];
							else if( Random.Range(0,3) == 1)
							enemyPrefab = EnemyArray[5];
							else
							enemyPrefab = EnemyArray[3];
						}
						else if( randomActive ==18)
							enemyPrefab = EnemyArray[Random.Range(2,maxEnemy)];
						else if( randomActive ==19)
							enemyPrefab = EnemyArray[Random.Range(0,maxEnemy)];
						else
							enemyPrefab = EnemyArray[randomActive];	//startActive
						
						 
						print("-->> "+transform.name);
						// The spawn effect sits 0.1 above the spawner's height and is removed
						// after 3 seconds.
						randomPoint.y = transform.position.y + 0.1f;
						GameObject spawn_enemy = (GameObject)Instantiate (enemy_spawner_obj,  randomPoint, Quaternion.identity);
						Destroy(spawn_enemy,3);
						
						newNPC = Instantiate (enemyPrefab, randomPoint, Quaternion.identity) as GameObject;
						
						// The new enemy is hidden, and the spark is reset to its local origin and
						// aimed at it; yieldOn holds off further spawns until delayFunc runs.
						if (isGraveYard && FireGlobe.gameObject.activeSelf)
						{	
							print("active");
							newNPC.SetActive(false);
							spark.transform.localPosition = Vector2.zero;
							spark.GetComponent<move_spark>().target = newNPC.transform;
							spark.SetActive(true);
							yieldOn =true;
							StartCoroutine(delayFunc());
						}
						// Clearing ToughChanger lets the next drop of the live count to zero start
						// a new wave.
						m_CurrentSpawnCount++;
						StaticVariables.SpawnerActive = true;
						if ( ToughChanger )
						ToughChanger=false;
						EnemySpawnedNo ++;
						print("********************************* enemy spawn : "+EnemySpawnedNo +"  total enemy :" +TotalEnemySpawned);
						break;
					}
				}
			}
		}
		
	}

/// <summary>
/// Waits 1.5 seconds, shows the enemy hidden in Update, and allows spawning again.
/// </summary>
public IEnumerator delayFunc()
{
	yield return new WaitForSeconds(1.5f);
	newNPC.SetActive(true);
	yieldOn = false;
}

}
