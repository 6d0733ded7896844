/*
 * Every field is public and static and there are no methods, so the scripts trade state only by
 * reading and writing these: the player's energy and flags, weapon states and bullets, gems, enemy
 * counts and focus, and the level's controller and door. The weapon arrays are indexed by the
 * weapon numbers below.
 */
using UnityEngine;

/// <summary>
/// Game state shared by every script and kept across scene loads. The loaders' ResetFunction puts
/// the per-level part back to these starting values.
/// </summary>
public static class StaticVariables
{
    // Player
    public static int WillyEnergy = 100;
    /// <summary>
    /// Read by the example's status line for its anchoredPosition.y; it stays null until some
    /// script assigns it.
    /// </summary>
    public static RectTransform EnergyLevel;
    public static bool willyDead;
    public static bool WillyAttack;
    public static bool WillyBackAngle;
    public static bool WillyReactionEffects;
    public static bool WillyInReload;
    public static float WillyHitDistance;
    public static float AtWhatWillyRayLookDistance;
    public static int ActivateWilly;
    public static bool EnableThirdPerson;
    public static bool ButtonPress;
    public static bool actionEnter;
    public static bool IsPanelActive;
    public static bool muteMusic;
    public static int tutor;
    public static int number_of_pots_broken;

    // Weapons: 0 bat, 1 pistol, 2 shotgun, 3 rifle, 4 machine gun, 5 ball, 6 hand. A state of 0 is
    // locked, 1 unlocked and 2 held.
    public static int[] WeaponState = new int[7];
    public static float[] damageUpgrade = { 1f, 1f, 1f, 1f, 1f, 1f, 1f };
    /// <summary>
    /// One value per weapon index, in the order of WeaponState: bat 5, pistol 10, shotgun 10, rifle
    /// 20, machine gun 20, ball 5, hand 5.
    /// </summary>
    public static int[] diamondCountUpgrade = { 5, 10, 10, 20, 20, 5, 5 };
    public static int whatWeaponHolding;
    public static float attackAngle = 30f;
    public static bool baseballBatTaked;
    public static bool batOn;
    public static bool isFireOn;
    public static int pistolBulletCount;
    public static int pistolBulletSet;
    public static int shotgunBulletCount;
    public static int shotgunBulletSet;
    public static int rifleBulletCount;
    public static int rifleBulletSet;
    public static int machinegunBulletCount;
    public static int machinegunBulletSet;

    // Gems
    public static int DiamonNo;
    public static int reviveGemAmount = 20;

    // Enemies
    public static int EnemyNo_Instatntiate;
    public static int EnemyLock;
    public static int EnemyDeadIndex;
    public static int EnemyIndexCorrectn;
    public static int EnemyBatCount;
    public static int NextInstantiateNo;
    /// <summary>
    /// The enemy currently holding the player's focus; satanAI takes it in Start and again whenever
    /// it wins the angle check.
    /// </summary>
    public static Transform EnemyObject;
    public static Transform EnemyAtFocus;
    public static bool EnemyAttack;
    public static bool EnemyReactionActive;
    public static bool EnemyReactionPlayed;
    public static bool EnemyInRange;
    public static bool EnemyDead;
    public static bool LockAttackingEnemy;
    public static float TrueAngle;

    // Level
    public static GameObject GameController;
    public static GameObject CurrentDoor;
    public static int gameControllerNo;
    public static int GameLogicTough;
    public static bool SpawnerActive;
    public static bool BatActionCollider;
    public static bool CameraEffectsDoorOpen;
    public static float lastAngleCam;
}
