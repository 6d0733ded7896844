/*
 * Drives scripted story events and loot drops through one shared controller that stays inactive
 * between uses. Awake publishes the object in StaticVariables.GameController and deactivates it,
 * so each later activation runs OnEnable once, and OnEnable deactivates the object again at its
 * end. When the spawner is active or enemies have been counted, OnEnable only rolls a drop at the
 * current enemy's position. Otherwise it picks a scripted step from the active scene name and
 * Gamelevel, then advances Gamelevel. Those steps spawn colliders in array order, move pickups to
 * the enemy, start boss sequences and queue scene loads with Invoke.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

[Serializable]
public class GameController : MonoBehaviour
{
	/// <summary>
	/// Step counter for the scripted sequence; it advances only after a scripted step runs and
	/// never after a drop roll, so it counts scripted activations since it was last reset.
	/// </summary>
	public int Gamelevel;

	/// <summary>
	/// Target points for the Pot, used in order by PotInstantiator through Pot_No.
	/// </summary>
	public GameObject[] PotInstantiate_Place;

	public int Pot_No;

	public GameObject Pot;

	/// <summary>
	/// Collider prefabs spawned in order by EnemyColliderInstatntiate, with EnemyColliderNo as the
	/// next index. The array needs an entry for each call a scene's steps make, and Home step 7
	/// alone makes two.
	/// </summary>
	public GameObject[] Enemy_Collider_Array;

	public int EnemyColliderNo;

	public GameObject DoorOpenKey;

	public GameObject Diamond;

	public GameObject HealthPack;

	public Transform WillyPlayer;

	public GameObject EnemyBoss;

	public GameObject EnemyBossWall;

	public GameObject enemy_boss_explotion;

	public GameObject Teleport;

	public Transform cameraMain;

	public GameObject secCamera;

	public GameObject[] weaponsArray;

	/// <summary>
	/// Spawn points for graveyard bonus colliders; Random.Range(0, 6) picks indices 0 to 5, so at
	/// least six entries are needed.
	/// </summary>
	public Transform[] graveyardBonusPos;

	public GameObject UFO;

	public GameObject grimreaperDummy;

	public GameObject topfloor;

	public GameObject roof_effect;

	public GameObject satan;

	public GameObject fire_trap;

	public GameObject lightening_effect;

	public GameObject[] weapon;

	/// <summary>
	/// First child of the AnalyticParent object, switched on at chosen story steps.
	/// </summary>
	private GameObject analyticObj;
	public MeshCollider topFloorFirst;

	public virtual void Awake()
	{
		// Needs an object named AnalyticParent with at least one child in the loaded scene.
		analyticObj = GameObject.Find("AnalyticParent").transform.GetChild(0).transform.gameObject;
		print("analyticObj" + analyticObj.name);
		// Published globally; activating this object is what runs OnEnable and the next step.
		StaticVariables.GameController = gameObject;
        if (SceneManager.GetActiveScene().name == "Hell")
        {
			EnableCameraEffects();
        }
		// Starts inactive, so every later SetActive(true) triggers one OnEnable pass.
		gameObject.SetActive(value: false);
	}

	public virtual void Start()
	{
		Gamelevel = 0;
	}

	public virtual void OnEnable()
	{
		// Records the step about to run, before any increment.
		StaticVariables.gameControllerNo = Gamelevel;
		// Drop mode: while enemies are being spawned or counted, an activation only rolls loot,
		// and both the scripted steps and the Gamelevel increment are skipped.
		if (StaticVariables.SpawnerActive || StaticVariables.EnemyNo_Instatntiate != 0)
		{
			// Integer Range excludes the upper bound, so roll is 1 to 10. A 4 or 6 gives a diamond
			// (20%) and a 9 a health pack. A 2 gives a pack only in Home and a 3 only in
			// SchoolLevel. A 1, 5, 7, 8 or 10 gives a pack only for an enemy named Satan or when
			// WillyEnergy is below 20.
			int roll = Random.Range(1, 11);
			if (roll == 4 || roll == 6)
			{
				if (StaticVariables.EnemyObject != null)
				{
					// Each drop appears 0.25 units above the enemy's position.
					Instantiate(Diamond, new Vector3(StaticVariables.EnemyObject.transform.position.x, StaticVariables.EnemyObject.transform.position.y + 0.25f, StaticVariables.EnemyObject.transform.position.z), Quaternion.identity);
				}
			}
			else
			{
				if (roll == 9)
				{
					if (StaticVariables.EnemyObject != null)
					{
						Instantiate(HealthPack, new Vector3(StaticVariables.EnemyObject.transform.position.x, StaticVariables.EnemyObject.transform.position.y + 0.25f, StaticVariables.EnemyObject.transform.position.z), Quaternion.identity);
					}
				}
				else
				{
					if (roll == 2)
					{
						if (SceneManager.GetActiveScene().name == "Home" && StaticVariables.EnemyObject != null)
						{
							Instantiate(HealthPack, new Vector3(StaticVariables.EnemyObject.transform.position.x, StaticVariables.EnemyObject.transform.position.y + 0.25f, StaticVariables.EnemyObject.transform.position.z), Quaternion.identity);
						}
					}
					else
					{
						if (roll == 3)
						{
							if (SceneManager.GetActiveScene().name == "SchoolLevel" && StaticVariables.EnemyObject != null)
							{
								Instantiate(HealthPack, new Vector3(StaticVariables.EnemyObject.transform.position.x, StaticVariables.EnemyObject.transform.position.y + 0.25f, StaticVariables.EnemyObject.transform.position.z), Quaternion.identity);
							}
						}
						else
						{
							if (StaticVariables.EnemyObject != null && StaticVariables.EnemyObject.name == "Satan")
							{
								Instantiate(HealthPack, new Vector3(StaticVariables.EnemyObject.transform.position.x, StaticVariables.EnemyObject.transform.position.y + 0.25f, StaticVariables.EnemyObject.transform.position.z), Quaternion.identity);
							}
							else
							{
								if (StaticVariables.WillyEnergy < 20 && StaticVariables.EnemyObject != null)
								{
									Instantiate(HealthPack, new Vector3(StaticVariables.EnemyObject.transform.position.x, StaticVariables.EnemyObject.transform.position.y + 0.25f, StaticVariables.EnemyObject.transform.position.z), Quaternion.identity);
								}
							}
						}
					}
				}
			}
		}
		else
		{
			// Scripted mode: the active scene selects a table of steps keyed by Gamelevel. In
			// Home, SchoolLevel and Hell, a value with no case does nothing but still advances the
			// counter.
			if (SceneManager.GetActiveScene().name == "Home")
			{
				print("game control position ==>>> " + Gamelevel);
				switch (Gamelevel)
				{
				case 0:
					EnemyColliderInstatntiate();
					analyticObj.SetActive(true);
					break;
				case 1:
					ExtraInstantiator(DoorOpenKey);
					break;
				case 2:
					EnemyColliderInstatntiate();
					analyticObj.SetActive(true);
					break;
				case 3:
					EnemyColliderInstatntiate();
					break;
				case 4:
					ExtraInstantiator(DoorOpenKey);
					EnemyColliderInstatntiate();
					break;
				case 5:
					EnemyColliderInstatntiate();
					break;
				case 6:
					EnemyColliderInstatntiate();
					break;
				case 7:
					ExtraInstantiator(DoorOpenKey);
					EnemyColliderInstatntiate();
					EnemyColliderInstatntiate();
					break;
				case 8:
					// EnemyBossInstantiate replaces EnemyBoss with the spawned instance, and step
					// 9's NextLevel then uses that instance to place the teleport.
					EnemyBossInstantiate();
					break;
				case 9:
					analyticObj.SetActive(true);
					NextLevel();
					break;
				}
			}
			else if (SceneManager.GetActiveScene().name == "SchoolLevel")
			{
				switch (Gamelevel)
				{
				case 0:
					// Moves the first weapon object to the enemy rather than spawning a copy.
					ExtraInstantiator(weaponsArray[0]);
					EnemyColliderInstatntiate();
					Debug.Log("pistol and col");
					break;
				case 1:
					ExtraInstantiator(DoorOpenKey);
					EnemyColliderInstatntiate();
					analyticObj.SetActive(true);
					break;
				case 2:
					ExtraInstantiator(DoorOpenKey);
					EnemyColliderInstatntiate();
					break;
				case 3:
					EnemyColliderInstatntiate();
					break;
				case 4:
					ExtraInstantiator(DoorOpenKey);
					// Turns on the collider of the first top floor mesh at this step.
					topFloorFirst.enabled = true;
					analyticObj.SetActive(true);
					break;
				case 5:
					ExtraInstantiator(DoorOpenKey);
					weaponsArray[1].SetActive(true);
					EnemyColliderInstatntiate();
					break;
				case 6:
					EnemyColliderInstatntiate();
					break;
				case 7:
					ExtraInstantiator(DoorOpenKey);
					EnemyColliderInstatntiate();
					break;
				case 8:
					ExtraInstantiator(DoorOpenKey);
					analyticObj.SetActive(true);
					weaponsArray[2].SetActive(true);
					EnemyColliderInstatntiate();
					break;
				case 9:
					ExtraInstantiator(DoorOpenKey);
					EnemyColliderInstatntiate();
					break;
				case 10:
					ExtraInstantiator(DoorOpenKey);
					EnemyColliderInstatntiate();
					break;
				case 11:
					ExtraInstantiator(DoorOpenKey);
					EnemyColliderInstatntiate();
					analyticObj.SetActive(true);
					break;
				case 12:
					ExtraInstantiator(DoorOpenKey);
					weaponsArray[3].SetActive(true);
					EnemyColliderInstatntiate();
					break;
				case 13:
					ExtraInstantiator(DoorOpenKey);
					EnemyColliderInstatntiate();
					break;
				case 14:
					ExtraInstantiator(DoorOpenKey);
					EnemyColliderInstatntiate();
					break;
				case 15:
					BigFootEnable();
					break;
				case 16:
					analyticObj.SetActive(true);
					ToGraveyard();
					break;
				}
			}
			else if (SceneManager.GetActiveScene().name == "Graveyard")
			{
				// Steps 3, 4, 6 and 7 are special here; every other value, including those above
				// 7, spawns a bonus collider at a random point.
				switch (Gamelevel)
				{
				case 6:
					GrimReaperEnabled();
					break;
				case 7:
					analyticObj.SetActive(true);
					ToHell();
					break;
				case 3:
					UfoStarter();
					break;
				case 4:
					UFO.SetActive(true);
					break;
				default:
					if (Gamelevel == 0 || Gamelevel == 5)
					{
						analyticObj.SetActive(true);
					}
					EnemyColliderInstatntiateGravyard();
					break;
				}
			}
			else
			{
				if (SceneManager.GetActiveScene().name == "Hell")
				{
					print("Gamelevel" + Gamelevel);
					switch (Gamelevel)
					{
					case 0:
						satanEnabled();
						break;
					case 1:
						analyticObj.SetActive(true);
						Climax();
						break;
					}
				}
			}
			// Runs after every scripted branch, including an unmatched Gamelevel.
			Gamelevel++;
		}
		// Deactivates again so the next activation re-enters OnEnable.
		gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Moves the shared Pot to the x and z of the next target point while keeping its own height,
	/// then advances Pot_No; it creates no new object.
	/// </summary>
	public virtual void PotInstantiator()
	{
		Pot.SetActive(value: true);
		float x = PotInstantiate_Place[Pot_No].transform.position.x;
		Pot.transform.position = new Vector3(x, Pot.transform.position.y, Pot.transform.position.z);
		float z = PotInstantiate_Place[Pot_No].transform.position.z;
		Pot.transform.position = new Vector3(Pot.transform.position.x, Pot.transform.position.y, z);
		Pot_No++;
	}

	public virtual void EnemyColliderInstatntiate()
	{
		// Post-increment: spawns the entry at the current index, then moves on. For example, with
		// EnemyColliderNo at 2 it spawns entry 2 and leaves the counter at 3.
		Instantiate(Enemy_Collider_Array[EnemyColliderNo++]);
	}

	public virtual void EnemyColliderInstatntiateGravyard()
	{
		// Always uses entry 0 at a random bonus point and leaves EnemyColliderNo unchanged.
		Instantiate(Enemy_Collider_Array[0], graveyardBonusPos[Random.Range(0, 6)].position, Quaternion.identity);
	}

	public virtual void UfoStarter()
	{
		// Same random point choice as the graveyard bonus, but with collider entry 1.
		Instantiate(Enemy_Collider_Array[1], graveyardBonusPos[Random.Range(0, 6)].position, Quaternion.identity);
	}

	/// <summary>
	/// Relocates and shows an existing object 0.25 units above the current enemy; when there is no
	/// current enemy the object is left as it is.
	/// </summary>
	public virtual void ExtraInstantiator(GameObject extra)
	{
		if (StaticVariables.EnemyObject != null)
		{
			extra.SetActive(value: true);
			float x = StaticVariables.EnemyObject.transform.position.x;
			extra.transform.position = new Vector3(x, extra.transform.position.y, extra.transform.position.z);
			float z = StaticVariables.EnemyObject.transform.position.z;
			extra.transform.position = new Vector3(extra.transform.position.x, extra.transform.position.y, z);
			float y = StaticVariables.EnemyObject.transform.position.y + 0.25f;
			extra.transform.position = new Vector3(extra.transform.position.x, y, extra.transform.position.z);
		}
	}

	public virtual void EnemyBossInstantiate()
	{
		EnableCameraEffects();
		// Overwrites the prefab reference with the spawned instance, which NextLevel later reads.
		EnemyBoss = (GameObject)Instantiate(EnemyBoss);
		GameObject explosion = Instantiate(enemy_boss_explotion, EnemyBossWall.transform.position, Quaternion.identity) as GameObject;
		// The explosion copy removes itself after 3.2 seconds.
		Destroy(explosion, 3.2f);
		EnemyBossWall.SetActive(value: false);
		// Slow motion at 0.3. Invoke delays run in scaled time, so the 1.5 s reset arrives after
		// about 5 real seconds (1.5 / 0.3).
		Time.timeScale = 0.3f;
		Invoke("RestTimescale", 1.5f);
	}

	public virtual void RestTimescale()
	{
		Time.timeScale = 1f;
	}

	public virtual void NextLevel()
	{
		// Reads EnemyBoss, which must already hold the instance spawned in step 8; the teleport is
		// then lifted 0.5 units above it.
		Teleport.transform.position = EnemyBoss.transform.position;
		float y = EnemyBoss.transform.position.y + 0.5f;
		Teleport.transform.position = new Vector3(Teleport.transform.position.x, y, Teleport.transform.position.z);
		Teleport.SetActive(value: true);
		EnableCameraEffects();
	}

	public virtual void BigFootEnable()
	{
		print("enable");
		EnableCameraEffects();
		// Unlike EnemyBossInstantiate, this does not store the spawned boss.
		Instantiate(EnemyBoss);
		Time.timeScale = 0.3f;
		Invoke("RestTimescale", 1.5f);
	}

	public virtual void ToGraveyard()
	{
		roof_effect.SetActive(value: true);
		topfloor.SetActive(value: false);
		UFO.SetActive(value: true);
		EnableCameraEffects();
		// Leaves 6 seconds of scaled time for the roof effect before the loading scene.
		Invoke("LoadGraveyard", 6f);
	}

	public virtual void LoadGraveyard()
	{
		SceneManager.LoadScene("LoadingGraveyard");
	}

	public virtual void ToHell()
	{
		// A stored flag of 1 skips the second cutscene; with no stored key the default 0 sends the
		// player through it.
		if (PlayerPrefs.GetInt("LastCutScenePlay", defaultValue: 0) == 1)
		{
			SceneManager.LoadScene("LoadingHell");
		}
		else
		{
			SceneManager.LoadScene("LoadingSecondCutScene");
		}
	}

	public virtual void EnableSpawnarea()
	{
		WillyPlayer.GetComponent<SpawnerAI>().enabled = true;
	}

	public virtual void GrimReaperEnabled()
	{
		EnableCameraEffects();
		lightening_effect.SetActive(value: true);
		// Keeps the instance in grimreaperDummy so InstantiateGrimReaper destroys that copy 3.5
		// seconds later and spawns the boss in its place.
		grimreaperDummy = (GameObject)Instantiate(grimreaperDummy);
		Invoke("InstantiateGrimReaper", 3.5f);
	}

	public virtual void InstantiateGrimReaper()
	{
		Destroy(grimreaperDummy);
		Instantiate(EnemyBoss);
	}

	public virtual void EnableCameraEffects()
	{
		// Stops the walk animation and disables detection, rotation and movement before switching
		// to the second camera; nothing in this class turns them back on.
		WillyPlayer.GetComponent<Animator>().SetInteger("Move", 0);
		WillyPlayer.GetComponent<PlayerDetection>().enabled = false;
		WillyPlayer.GetComponent<mouseRotation>().enabled = false;
		WillyPlayer.GetComponent<PlayerMovement>().enabled = false;
		secCamera.SetActive(value: true);
	}

	public virtual void satanEnabled()
	{
		satan.SetActive(value: true);
	}

	public virtual void Climax()
	{
		print("climax");
		EnableCameraEffects();
		// The final scene loads 10 seconds of scaled time later.
		Invoke("LoadClimaxScene", 10f);
	}

	public virtual void LoadClimaxScene()
	{
		SceneManager.LoadScene("LastScene");
	}

	public virtual void Main()
	{
	}
}
