/*
 * Clears the shared game state, then loads SchoolLevel in the background with activation held
 * back. Each frame, Update waits until the load reaches 0.9 and preloadingFunc has been called. It
 * then sends adAction to the object named Ad, raises the saved unlock level to at least 2 and lets
 * the scene activate. Start begins the load, so Update does nothing until the coroutine has
 * assigned the operation.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[System.Serializable]
public class LoadManager : MonoBehaviour
{
	public bool preloadingDone;
	public AsyncOperation @async;

	public LoadManager()
	{
	}

	public virtual void preloadingFunc()
	{
		preloadingDone = true;
		print("<-------- here ----------> ");
	}

	public virtual void Start()
	{
		ResetFunction();
		StartCoroutine(LoadScene());
	}

	public virtual IEnumerator LoadScene()
	{
		@async = SceneManager.LoadSceneAsync("SchoolLevel");
		// While activation is held back, progress stops at 0.9 until allowSceneActivation is set,
		// which is why Update tests for 0.9.
		@async.allowSceneActivation = false;
		yield return @async;
	}

	public virtual void Update()
	{
		if (@async != null && (@async.progress >= 0.9f) && preloadingDone)
		{
			GameObject.Find("Ad").SendMessage("adAction", 0);
			// This only ever raises the stored level: a saved 3 stays 3, while the default of 1
			// becomes 2.
			if (PlayerPrefs.GetInt("UnlockLevel", 1) < 2)
			{
				PlayerPrefs.SetInt("UnlockLevel", 2);
			}
			@async.allowSceneActivation = true;
		}
	}

	public virtual void ResetFunction()
	{
		// Zeroes every weapon state slot, then sets the other shared flags, counters and
		// references to their start values.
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
