/*
 * Resets the shared game state and loads the Graveyard scene in the background without activating
 * it. Once progress reaches 0.9 and preloadingFunc has set preloadingDone, Update sends adAction
 * to the Ad object, lifts the saved unlock level to at least 3 and allows activation. Until both
 * happen, the scene stays loaded but inactive.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[System.Serializable]
public class LoadManager1 : MonoBehaviour
{
	public bool preloadingDone;
	public AsyncOperation @async;

	public LoadManager1()
	{
	}

	public virtual void preloadingFunc()
	{
		preloadingDone = true;
	}

	public virtual void Start()
	{
		ResetFunction();
		StartCoroutine(LoadScene());
	}

	public virtual IEnumerator LoadScene()
	{
		// LoadSceneAsync starts at once; the yield only keeps this coroutine alive until the load
		// finishes.
		@async = SceneManager.LoadSceneAsync("Graveyard");
		@async.allowSceneActivation = false;
		yield return @async;
	}

	public virtual void Update()
	{
		// The null check skips the frames before LoadScene has assigned the operation.
		if (@async != null && (@async.progress >= 0.9f) && preloadingDone)
		{
			GameObject.Find("Ad").SendMessage("adAction", 0);
			// A saved level of 1 or 2 becomes 3, and a higher level is kept.
			if (PlayerPrefs.GetInt("UnlockLevel", 1) < 3)
			{
				PlayerPrefs.SetInt("UnlockLevel", 3);
			}
			@async.allowSceneActivation = true;
		}
	}

	public virtual void ResetFunction()
	{
		// Restores the start state: weapon slots zeroed, enemy and door references cleared, energy
		// 100, attack angle 30, audio unpaused.
		for (int i = 0; i < StaticVariables.WeaponState.Length; i++)
		{
			StaticVariables.WeaponState[i] = 0;
		}
		StaticVariables.WillyAttack = false;
		StaticVariables.EnemyAttack = false;
		StaticVariables.EnemyReactionActive = false;
		StaticVariables.EnemyObject = null;
		StaticVariables.EnableThirdPerson = false;
		StaticVariables.baseballBatTaked = false;
		StaticVariables.BatActionCollider = false;
		StaticVariables.WillyBackAngle = false;
		StaticVariables.ActivateWilly = 0;
		StaticVariables.EnemyInRange = false;
		StaticVariables.WillyReactionEffects = false;
		StaticVariables.ButtonPress = false;
		StaticVariables.TrueAngle = 0;
		StaticVariables.WillyHitDistance = 0;
		StaticVariables.WillyInReload = false;
		StaticVariables.EnemyNo_Instatntiate = 0;
		StaticVariables.EnemyLock = 0;
		StaticVariables.EnemyDeadIndex = 0;
		StaticVariables.EnemyIndexCorrectn = 0;
		StaticVariables.LockAttackingEnemy = false;
		StaticVariables.EnemyDead = false;
		StaticVariables.EnemyBatCount = 0;
		StaticVariables.CameraEffectsDoorOpen = false;
		StaticVariables.EnemyReactionPlayed = false;
		StaticVariables.lastAngleCam = 0;
		StaticVariables.NextInstantiateNo = 0;
		StaticVariables.GameController = null;
		StaticVariables.CurrentDoor = null;
		StaticVariables.SpawnerActive = false;
		StaticVariables.WillyEnergy = 100;
		StaticVariables.EnergyLevel = null;
		StaticVariables.muteMusic = false;
		AudioListener.pause = false;
		StaticVariables.attackAngle = 30;
		StaticVariables.actionEnter = false;
	}

	public virtual void Main()
	{
	}
}
