/*
 * On start, clears the shared game state and picks the next scene from the active scene's name:
 * SecondCutscene from LoadingSecondCutScene, Hell from LoadingHell, and Home from any other. Each
 * load is held back from activating. Update spins loadImg by 10 degrees a frame until progress
 * reaches 0.9, then lets the scene activate. The Hell path also raises the saved unlock level to
 * at least 4 and plays the second cutscene movie only once, recorded in LastCutScenePlay.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[System.Serializable]
public class PlayCutScene : MonoBehaviour
{
	public GameObject loadImg;
	public AsyncOperation @async;

	public PlayCutScene()
	{
	}

	public virtual void Start()
	{
		Scene currentScene = SceneManager.GetActiveScene();
		print("currentScene" + currentScene.name);
		ResetFunction();
		if (currentScene.name == "LoadingSecondCutScene")
		{
			StartCoroutine(LoadSecondCutScene());
		}
		else
		{
			if (currentScene.name == "LoadingHell")
			{
				if (PlayerPrefs.GetInt("UnlockLevel", 1) < 4)
				{
					PlayerPrefs.SetInt("UnlockLevel", 4);
				}
				if (PlayerPrefs.GetInt("LastCutScenePlay", 0) != 1)
				{
					Handheld.PlayFullScreenMovie("cutscene2.mp4", Color.black, FullScreenMovieControlMode.Hidden);
					// Saving 1 right after playing makes later visits to LoadingHell skip the
					// movie.
					PlayerPrefs.SetInt("LastCutScenePlay", 1);
				}
				StartCoroutine(LoadHell());
			}
			else
			{
				// The first cutscene plays whenever EyeBlink is not 1. The ad message is sent only
				// when it is 1, so a run gets one or the other.
				if (PlayerPrefs.GetInt("EyeBlink", 0) != 1)
				{
					Handheld.PlayFullScreenMovie("cutscene1.mp4", Color.black, FullScreenMovieControlMode.Hidden);
				}
				else
				{
					GameObject.Find("Ad").SendMessage("adAction", 0);
				}
				StartCoroutine(LoadHome());
			}
		}
	}

	public virtual IEnumerator LoadSecondCutScene()
	{
		@async = SceneManager.LoadSceneAsync("SecondCutscene");
		@async.allowSceneActivation = false;
		yield return @async;
	}

	public virtual IEnumerator LoadHome()
	{
		@async = SceneManager.LoadSceneAsync("Home");
		@async.allowSceneActivation = false;
		yield return @async;
	}

	public virtual IEnumerator LoadHell()
	{
		@async = SceneManager.LoadSceneAsync("Hell");
		@async.allowSceneActivation = false;
		yield return @async;
	}

	public virtual void Update()
	{
		// The null check covers the frames before the chosen coroutine has assigned the operation.
		// Once the load is ready, the spinner stops turning.
		if (@async != null && (@async.progress >= 0.9f))
		{
			@async.allowSceneActivation = true;
		}
		else
		{
			var eulerAngles = loadImg.transform.eulerAngles;
			// Adding 10 degrees per frame ties the spin speed to frame rate, for example 600
			// degrees a second at 60 fps.
			eulerAngles.z = loadImg.transform.eulerAngles.z + 10;
			loadImg.transform.eulerAngles = eulerAngles;
		}
	}

	public virtual void ResetFunction()
	{
		// Puts the shared state back to its start values, so the next scene begins with 100
		// energy, an attack angle of 30 and unpaused audio.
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
