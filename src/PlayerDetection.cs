/*
 * Drives the player character in a Unity scene: it reads input flags each frame, picks the attack
 * for the held weapon, spawns projectiles and effects, and keeps ammo, gems, damage upgrades and
 * health in StaticVariables and PlayerPrefs. Update is the hub. It frees the player to attack only
 * when the animator has left its action states, then branches on WhichWeapon: 0 bat, 1 pistol, 2
 * shotgun, 3 rifle, 4 machine gun, 5 ball, 6 hand. The pistol runs a small state machine across
 * ShootToEnemy, EnemyReactionEvent, PistolAttackEnd and PistolReload, timed by animator normalized
 * time. The Select methods swap models and WeaponState, then weaponstripe loads the saved
 * multiplier that sets WeaponDamage, while hits, particle collisions, WillyDie and ResumeLife
 * share the energy bar found in Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;

[System.Serializable]
public class PlayerDetection : MonoBehaviour
{
    /// <summary>
    /// Reach of the forward raycast in Update, and also the distance reported when the ray hits
    /// nothing.
    /// </summary>
    public float maxDistance = 1.0f;
    public Animator WillysAnimator;
    public GameObject SpiderWeb;
    public Transform SpiderWebSpawnPoint;
    public float SpiderWeb_Speed = 15.0f;
    public float SpiderWebDuration = 2.0f;
    public Animator Willy_Animator;
    public GameObject BaseBat;
    /// <summary>
    /// Set by EnemyReactionEvent when a hit registers, and cleared again by ReactionEnd and
    /// WillyAnimationEnd.
    /// </summary>
    public bool AttackAnimationCalled;
    public float HitDistance;
    /// <summary>
    /// Animator Attack value for a pistol shot. Start picks 13 to 15 and PistolReload re-rolls 12
    /// to 15; a roll of 12 also selects the alternate magazine and cartridge clips.
    /// </summary>
    public int shoot;
    /// <summary>
    /// Pistol shots since the last reload. Each spawned pistol bullet adds one, and reaching six
    /// sends the next press or shot end into PistolReload.
    /// </summary>
    public int BulletCount;
    /// <summary>
    /// Set when the magazine clip passes 0.8 of its length. While it is set, the next ShootToEnemy
    /// plays a cartridge clip instead of a shot.
    /// </summary>
    public bool magazineLoaded;
    public Transform BulletPrefab;
    public Transform MBulletPrefab;
    public Transform AssultBulletPrefab;
    public Transform shotGunSoundPrefab;
    public Transform pistolSoundPrefab;
    public Transform BaseballPrefab;
    public Transform BulletPosition;
    /// <summary>
    /// Animator and AI of the targeted enemy. EnemyReactionEvent refreshes them only while
    /// EnemyReactionActive is set, so they persist across hits until that flag is raised again.
    /// </summary>
    public Animator EnemyAnimator;
    public PublicEnemyAI EnemyAI;
    /// <summary>
    /// Recomputed every frame in Update. It becomes true only when the base layer is outside all
    /// six action tags, or when the current clip is past 0.6 of its length.
    /// </summary>
    public bool WillyCanAttack;
    public bool PistolCanAttack;
    /// <summary>
    /// Index of the held weapon. It also indexes WeaponState, damageUpgrade and
    /// diamondCountUpgrade, and it builds the PlayerPrefs keys for upgrades.
    /// </summary>
    public int WhichWeapon;
    /// <summary>
    /// True while the pistol may start a new shot. ShootToEnemy clears it, and the pistol branch
    /// sets it again when the shot clip passes 0.86.
    /// </summary>
    public bool NextShootActive;
    /// <summary>
    /// Makes the pistol bullet spawn once per shot. ShootToEnemy clears it, and the
    /// EnemyReactionEvent call made right after the spawn sets it.
    /// </summary>
    public bool EnemyReactionCall;
    /// <summary>
    /// Marks a magazine reload in progress, from PistolReload until the magazine clip reaches 0.8.
    /// </summary>
    public bool ReLoad;
    /// <summary>
    /// Set when a ball throw starts. The ball spawns once the throw clip passes 0.43, and the flag
    /// then clears so only one ball leaves per throw.
    /// </summary>
    public bool ThrowBall;
    public GameObject BaseBallPos;
    /// <summary>
    /// Set by the on-screen action button and cleared by ActionButtonExit. The bat, ball and hand
    /// branches also clear it after one attack, while the gun branches keep firing for as long as
    /// it stays set.
    /// </summary>
    public bool doAction;
    /// <summary>
    /// Base damage of the held weapon times its saved multiplier, written by each Select method.
    /// </summary>
    public int WeaponDamage = 1;
    /// <summary>
    /// Weapon models, addressed by indices 0 to 4. Every hide in the Select methods is guarded by
    /// WhichWeapon &lt; 5, so indices 5 and 6 never reach this array there.
    /// </summary>
    public GameObject[] WeaponsArray;
    public Text ammoText;
    public Text weaponName;
    public Text weaponProps;
    public Text DiamondText;
    public Image weaponStripe;
    public Text levelDamage;
    public Text diamondCountDamage;
    public GameObject upgradeButton;
    public GameObject fullupgradeText;
    /// <summary>
    /// Direction and rotation from the muzzle to the current target, shared by the pistol and
    /// shotgun branches.
    /// </summary>
    private Quaternion rot;
    private Vector3 dir;
    public Text indicationText;
    /// <summary>
    /// Limits the gun sound to one per shot. It is set when the sound spawns, then cleared at half
    /// the pistol clip or when shotgun input stops.
    /// </summary>
    public bool once;
    /// <summary>
    /// Parent for the machine-gun muzzle effect. Start looks it up by name in every scene except
    /// Home.
    /// </summary>
    public GameObject gun_fire;
    public GameObject diamondGlow;
    public GameObject gemStorePanal;
    public Text diamondStoreCount;
    /// <summary>
    /// Gem price of one spare ammo set for the pistol, shotgun, rifle and machine gun, read by
    /// BuyBullet.
    /// </summary>
    private int pistolSetGemCount = 1, shotgunSetGemCount = 2, rifileSetGemCount = 5, machinegunSetGemCount = 10;
    public GameObject after_death_ui;
    public GameObject normal_ui;
    public virtual void Start()
    {
        // Start prepares per-scene state, loads saved gems and ammo, unlocks weapons by scene, and
        // puts the hand in play.
        StaticVariables.SpawnerActive = false;

        // Hell begins with one enemy counted for LateUpdate's random lock. Every other scene
        // starts at zero, which leaves EnemyLock alone.
        if (SceneManager.GetActiveScene().name == "Hell")
        {
            StaticVariables.EnemyNo_Instatntiate = 1;
        }
        else
        {
            StaticVariables.EnemyNo_Instatntiate = 0;
        }

        // Clears any action press before play begins.
        ActionButtonExit();
        StaticVariables.willyDead = false;
        // The level's energy bar, which every hit and heal moves.
        StaticVariables.EnergyLevel = GameObject.Find("EnergyLevel").GetComponent<RectTransform>();
        // The player always enters holding the hand. weaponstripe then loads its saved multiplier
        // and draws its fixed 1X stripe.
        WhichWeapon = 6;
        weaponstripe();

        // WhichWeapon was set to 6 just above, so this loads the hand's upgrade price with a
        // default of 5. The other weapons load theirs through weaponstripe when they are selected.
        switch (WhichWeapon)
        {
            case 0:
                StaticVariables.diamondCountUpgrade[0] = PlayerPrefs.GetInt("diamondCountUpgrade" + 0, 5);
                break;
            case 1:
                StaticVariables.diamondCountUpgrade[1] = PlayerPrefs.GetInt("diamondCountUpgrade" + 1, 10);
                break;
            case 2:
                StaticVariables.diamondCountUpgrade[2] = PlayerPrefs.GetInt("diamondCountUpgrade" + 2, 10);
                break;
            case 3:
                StaticVariables.diamondCountUpgrade[3] = PlayerPrefs.GetInt("diamondCountUpgrade" + 3, 20);
                break;
            case 4:
                StaticVariables.diamondCountUpgrade[4] = PlayerPrefs.GetInt("diamondCountUpgrade" + 4, 20);
                break;
            case 5:
                StaticVariables.diamondCountUpgrade[5] = PlayerPrefs.GetInt("diamondCountUpgrade" + 5, 5);
                break;
            case 6:
                StaticVariables.diamondCountUpgrade[6] = PlayerPrefs.GetInt("diamondCountUpgrade" + 6, 5);
                break;
        }

        
        // The gem total comes back from PlayerPrefs and is zero on a first run.
        StaticVariables.DiamonNo = PlayerPrefs.GetInt("DiamonNo", 0);
        DiamondText.text = "x " + StaticVariables.DiamonNo;
        
        // The hand that is equipped here gets 30, as in HandSelect.
        StaticVariables.attackAngle = 30f;
        ammoText.text = string.Empty;

        // Each gun keeps a loaded count and a number of spare sets, both persisted. The defaults
        // are 6 and 10 for the pistol, 10 and 10 for the shotgun and rifle, and 50 and 10 for the
        // machine gun.
        StaticVariables.pistolBulletCount = PlayerPrefs.GetInt("pistolBulletCount", 6);
        StaticVariables.pistolBulletSet = PlayerPrefs.GetInt("pistolBulletSet", 10);
        StaticVariables.shotgunBulletCount = PlayerPrefs.GetInt("shotgunBulletCount", 10);
        StaticVariables.shotgunBulletSet = PlayerPrefs.GetInt("shotgunBulletSet", 10);
        StaticVariables.rifleBulletCount = PlayerPrefs.GetInt("rifleBulletCount", 10);
        StaticVariables.rifleBulletSet = PlayerPrefs.GetInt("rifleBulletSet", 10);
        StaticVariables.machinegunBulletCount = PlayerPrefs.GetInt("machinegunBulletCount", 50);
        StaticVariables.machinegunBulletSet = PlayerPrefs.GetInt("machinegunBulletSet", 10);

        if (SceneManager.GetActiveScene().name != "Home")
            gun_fire = GameObject.Find("minigun_roller");

        // Scenes unlock weapons through WeaponState, where 1 marks a weapon that is not in hand
        // and 2 marks the one Update acts on. SchoolLevel opens the bat and ball, and Graveyard
        // and Hell open indices 0 through 5.
        if (SceneManager.GetActiveScene().name == "SchoolLevel")
        {
            StaticVariables.WeaponState[0] = 1;
            StaticVariables.WeaponState[5] = 1;
        }

        if (SceneManager.GetActiveScene().name == "Graveyard" || SceneManager.GetActiveScene().name == "Hell")
        {
            StaticVariables.WeaponState[0] = 1;
            StaticVariables.WeaponState[5] = 1;
            StaticVariables.WeaponState[1] = 1;
            StaticVariables.WeaponState[2] = 1;
            StaticVariables.WeaponState[3] = 1;
            StaticVariables.WeaponState[4] = 1;
        }

        // Every model starts hidden because the hand is held; each Select method shows its own
        // model.
        foreach (GameObject weapon in WeaponsArray)
        {
            weapon.SetActive(false);
        }

        StaticVariables.WeaponState[WhichWeapon] = 2;
        NextShootActive = true;
        PistolCanAttack = true;
        WillysAnimator = GetComponent<Animator>();
        // Random.Range on ints excludes its upper bound, so the first pistol shot uses Attack 13,
        // 14 or 15.
        shoot = UnityEngine.Random.Range(13, 16);
        WillysAnimator.SetInteger("dodge", 1);
    }

    public virtual void LateUpdate()
    {
        
        // The text is written only when it differs, so gem changes made by other code show within
        // a frame.
        if (DiamondText.text != ("x " + StaticVariables.DiamonNo))
            DiamondText.text = ("x " + StaticVariables.DiamonNo);
        
        
        // The store panel's count copies the main counter, including the "x " prefix.
        if (DiamondText.text != diamondStoreCount.text)
            diamondStoreCount.text = DiamondText.text;

        // Unless an enemy is locked as the attacker, a target index is re-rolled every frame from
        // 1 to EnemyNo_Instatntiate inclusive. With Hell's count of 1 the result is always 1, and
        // with 0 nothing is written.
        if (!StaticVariables.LockAttackingEnemy)
        {
            if (StaticVariables.EnemyNo_Instatntiate != 0)
            {
                StaticVariables.EnemyLock = UnityEngine.Random.Range(1, StaticVariables.EnemyNo_Instatntiate + 1);
            }
        }
    }

    public virtual void Update()
    {
        // All input and weapon logic stops once the player is dead.
        if (StaticVariables.willyDead == false)
        {
            // The player becomes free only when the base-layer state carries none of the six
            // action tags. Reaching that state also zeroes the ReLoad parameter and clears
            // EnemyAttack.
            WillyCanAttack = false;

            if (!WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("WillyAttacks"))
                if (!WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("WillyReactions"))
                    if (!WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("WillyBlocks"))
                        if (!WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("PistolAttacks"))
                            if (!WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("MagazineLoading"))
                                if (!WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("CatridgeLoading"))
                                {
                                    WillysAnimator.SetInteger("ReLoad", 0);
                                    StaticVariables.EnemyAttack = false;
                                    WillyCanAttack = true;
                                }

            // During an action, attacks open again once the clip passes 0.6, so moves can chain. A
            // joystick press made before that point is dropped rather than queued.
            if (!WillyCanAttack)
            {
                if (WillysAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.6f)
                {
                    StaticVariables.EnemyAttack = false;
                    WillyCanAttack = true;
                }

                Joystick.actionOn = false;
            }

            // How far ahead the player looks: the nearest collider along its facing, within
            // maxDistance.
            RaycastHit lookHit;
            StaticVariables.AtWhatWillyRayLookDistance = Physics.Raycast(transform.position + new Vector3(0, 0.1f, 0), transform.forward, out lookHit, maxDistance) ? lookHit.distance : maxDistance;
            // Published for other code, and read by ActionButtonExit to keep actionEnter set for
            // the bat and ball.
            StaticVariables.whatWeaponHolding = WhichWeapon;
            if (WhichWeapon == 0)
            {
                if (StaticVariables.WeaponState[WhichWeapon] == 2)
                {
                    //baseball bat
                    if (Input.GetKeyDown("z") || Joystick.actionOn || doAction)
                    {
                        // batOn forces bat attack 5. Otherwise one of 1 to 5 is chosen, because
                        // the upper bound 6 is exclusive.
                        if (WillyCanAttack)
                        {
                            Joystick.actionOn = false;
                            doAction = false;
                            StaticVariables.WillyHitDistance = 0.6f;
                            if (StaticVariables.batOn)
                                WillysAnimator.SetInteger("Attack", 5);
                            else
                            {
                                var BatAttackRandNo = UnityEngine.Random.Range(1, 6);
                                WillysAnimator.SetInteger("Attack", BatAttackRandNo);
                            }

                            WillysAnimator.SetTrigger("AttackTrigger");
                        }
                    }
                    else if (Input.GetKeyDown("b"))
                    {
                        // The b key always uses attack 5 with a shorter reach of 0.5, and it
                        // leaves doAction unchanged.
                        if (WillyCanAttack)
                        {
                            Joystick.actionOn = false;
                            StaticVariables.WillyHitDistance = 0.5f;
                            WillysAnimator.SetInteger("Attack", 5);
                            WillysAnimator.SetTrigger("AttackTrigger");
                        }
                    }
                }
            }
            else if (WhichWeapon == 1)
            {
                if (StaticVariables.WeaponState[WhichWeapon] == 2)
                {
                    // The ammo label shows the loaded count and the spare sets, for example
                    // "6/10".
                    ammoText.text = StaticVariables.pistolBulletCount + "/" + StaticVariables.pistolBulletSet;
                    //pistol
                    if (!NextShootActive)
                        if (WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("PistolAttacks"))
                        {
                            // The first frame of the shot clip spawns the bullet.
                            // EnemyReactionEvent then sets EnemyReactionCall, so later frames of
                            // the same clip skip straight to the end check.
                            if (WillysAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0f &&
                                !EnemyReactionCall)
                            {
                                BulletCount = BulletCount + 1;
                                print("value of enemy ==>" + StaticVariables.EnemyObject);
                                // With a target, the bullet is turned from the muzzle's forward
                                // toward the enemy. Without one, it spawns unrotated.
                                if (StaticVariables.EnemyObject)
                                {
                                    dir = StaticVariables.EnemyObject.position - BulletPosition.transform.position;
                                    rot = Quaternion.FromToRotation(BulletPosition.transform.forward,
                                        dir);
                                }
                                else
                                {
                                    rot = Quaternion.identity;
                                }


                                var bullet = Instantiate(BulletPrefab, BulletPosition.transform.position,
                                    rot) as Transform;
                                Destroy(bullet.gameObject, 1);
                                // The push goes along the player's facing, and the bullet is
                                // removed after one second whether or not it hit.
                                bullet.GetComponent<Rigidbody>().AddForce(transform.forward * 1200);
                                if (!once)
                                {
                                    var pistolSound = Instantiate(pistolSoundPrefab, BulletPosition.transform.position,
                                        Quaternion.identity) as Transform;
                                    Destroy(pistolSound.gameObject, 1);
                                    once = true;
                                }

                                // Reaction code 12 plays the enemy's hit response and also spends
                                // one pistol round.
                                EnemyReactionEvent(12);
                            }
                            else if (WillysAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.86f)
                            {
                                PistolAttackEnd();
                                NextShootActive = true;
                            }

                            // After half the clip the sound may play again for the next shot.
                            if (WillysAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)
                                once = false;
                        }

                    // A reload uses two clips. PistolReload starts the magazine clip, and a press
                    // after it reaches 0.8 reaches ShootToEnemy with magazineLoaded set, which
                    // starts the cartridge clip. When that clip reaches 0.9, magazineLoaded is
                    // cleared before ShootToEnemy runs, so that call fires a real shot.
                    if (ReLoad && WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("MagazineLoading"))
                    {
                        if (WillysAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.8f)
                        {
                            WillysAnimator.SetInteger("ReLoad", 0);
                            StaticVariables.WillyInReload = false;
                            magazineLoaded = true;
                            ReLoad = false;
                        }
                    }
                    else if (magazineLoaded)
                        if (WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("CatridgeLoading"))
                            if (WillysAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f)
                            {
                                WillysAnimator.SetInteger("ReLoad", 0);
                                ReLoad = false;
                                StaticVariables.WillyInReload = false;
                                magazineLoaded = false;
                                ShootToEnemy();
                            }

                    // A shot needs rounds in the magazine or a spare set, since EnemyReactionEvent
                    // refills from a set. For example, after six shots BulletCount is 6 and the
                    // press reloads instead of firing.
                    if (doAction)
                        if (NextShootActive || WillyCanAttack)
                            if (StaticVariables.pistolBulletCount > 0 || StaticVariables.pistolBulletSet > 0)
                            {
                                StaticVariables.WillyHitDistance = 7.5f;
                                if (BulletCount >= 6)
                                    PistolReload();
                                else
                                    ShootToEnemy();
                            }
                }
            }
            else if (WhichWeapon == 2)
            {
                if (StaticVariables.WeaponState[WhichWeapon] == 2)
                {
                    // Unlike the pistol, every frame that has the button held and the player free
                    // spawns a bullet and retriggers the shot, with Attack 18, 19 or 20.
                    ammoText.text = StaticVariables.shotgunBulletCount + "/" + StaticVariables.shotgunBulletSet;
                    //shotgun
                    if (doAction && WillyCanAttack &&
                        (StaticVariables.shotgunBulletCount > 0 || StaticVariables.shotgunBulletSet > 0))
                    {
                        if (StaticVariables.EnemyObject)
                        {
                            dir = StaticVariables.EnemyObject.position - BulletPosition.transform.position;
                            rot = Quaternion.FromToRotation(BulletPosition.transform.forward, dir);
                        }
                        else
                        {
                            rot = Quaternion.identity;
                        }


                        var bullet = Instantiate(BulletPrefab, BulletPosition.transform.position,
                            rot) as Transform;
                        Destroy(bullet.gameObject, 1);
                        bullet.GetComponent<Rigidbody>().AddForce(transform.forward * 1200);
                        // The sound plays once per hold, because once clears only on a frame where
                        // the fire condition fails.
                        if (!once)
                        {
                            var shotGunSound = Instantiate(shotGunSoundPrefab, BulletPosition.transform.position,
                                Quaternion.identity) as Transform;
                            Destroy(shotGunSound.gameObject, 1);
                            once = true;
                        }

                        StaticVariables.WillyHitDistance = 7.5f;
                        WillysAnimator.SetTrigger("ShootTrigger");
                        WillysAnimator.SetInteger("Attack", UnityEngine.Random.Range(18, 21));
                    }
                    else
                    {
                        once = false;
                    }
                }
            }
            else if (WhichWeapon == 3)
            {
                if (StaticVariables.WeaponState[WhichWeapon] == 2)
                {
                    ammoText.text = StaticVariables.rifleBulletCount + "/" + StaticVariables.rifleBulletSet;

                    // IdleSet mirrors whether the base layer is in an idle-tagged state, here and
                    // for the machine gun below.
                    if (WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle"))
                        WillysAnimator.SetBool("IdleSet", true);
                    else
                        WillysAnimator.SetBool("IdleSet", false);

                    if (doAction && WillyCanAttack)
                        if (StaticVariables.rifleBulletCount > 0 || StaticVariables.rifleBulletSet > 0)
                        {
                            // isFireOn keeps to one muzzle effect at a time; FireEffectEnd clears it
                            // when the effect is gone.
                            if (!StaticVariables.isFireOn)
                            {
                                // The effect is parented to the player so it moves with them. It
                                // lives for one second, the same delay used for FireEffectEnd.
                                var bullet = Instantiate(AssultBulletPrefab, BulletPosition.transform.position,
                                    transform.rotation) as Transform;
                                bullet.transform.parent = this.transform;
                                Destroy(bullet.gameObject, 1);
                                StaticVariables.isFireOn = true;
                                Invoke("FireEffectEnd", 1);
                            }

                            // The rifle uses Attack 21 and the machine gun uses 22, both with a
                            // reach of 7.5.
                            StaticVariables.WillyHitDistance = 7.5f;
                            WillysAnimator.SetTrigger("ShootTrigger");
                            WillysAnimator.SetInteger("Attack", 21);
                        }
                }
            }
            else if (WhichWeapon == 4)
            {
                if (StaticVariables.WeaponState[WhichWeapon] == 2)
                {
                    
                    ammoText.text = StaticVariables.machinegunBulletCount + "/" + StaticVariables.machinegunBulletSet;

                    if (WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle"))
                        WillysAnimator.SetBool("IdleSet", true);
                    else
                        WillysAnimator.SetBool("IdleSet", false);

                    if (doAction && WillyCanAttack)
                        if (StaticVariables.machinegunBulletCount > 0 || StaticVariables.machinegunBulletSet > 0)
                        {
                            if (!StaticVariables.isFireOn)
                            {
                                // The effect spawns unrotated, is placed under gun_fire, and then
                                // takes the player's rotation.
                                var bullet = Instantiate(MBulletPrefab, BulletPosition.transform.position,
                                    Quaternion.identity) as Transform;
                                bullet.name = "bullet_fire_point_of_machine_gun";
                                bullet.transform.parent = gun_fire.transform;
                                bullet.rotation = this.transform.rotation;
                                Destroy(bullet.gameObject, 1);
                                StaticVariables.isFireOn = true;
                                Invoke("FireEffectEnd", 1);
                            }

                            StaticVariables.WillyHitDistance = 7.5f;
                            WillysAnimator.SetTrigger("ShootTrigger");
                            WillysAnimator.SetInteger("Attack", 22);
                        }
                }
            }
            else if (WhichWeapon == 5)
            {
                if (StaticVariables.WeaponState[WhichWeapon] == 2)
                {
                    // This is the second stage of a throw started in the input block below. It
                    // waits for the attack clip to pass 0.43 before releasing the ball.
                    if (ThrowBall)
                        if (WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("WillyAttacks"))
                        {
                            if (WillysAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.43f)
                            {
                                var bullet = Instantiate(BaseballPrefab, BaseBallPos.transform.position,
                                    Quaternion.identity) as Transform;
                                Destroy(bullet.gameObject, 1);
                                bullet.GetComponent<Rigidbody>().AddForce(transform.forward * 1000);
                                ThrowBall = false;
                            }
                        }

                    //baseball
                    if (Input.GetKeyDown("c") || Joystick.actionOn || doAction)
                    {
                        if (WillyCanAttack)
                        {
                            Joystick.actionOn = false;
                            doAction = false;
                            StaticVariables.WillyHitDistance = 6;
                            WillysAnimator.SetInteger("Attack", 11);
                            WillysAnimator.SetTrigger("AttackTrigger");
                            ThrowBall = true;
                        }
                    }
                }
            }
            else if (Input.GetKeyDown("x") || Joystick.actionOn || doAction)
            {
                //Moving in attack mode for all other weapons
                if (WillyCanAttack)
                {
                    Joystick.actionOn = false;
                    doAction = false;
                    var attackrandom = UnityEngine.Random.Range(7, 10);
                    StaticVariables.WillyHitDistance = 0.55f;
                    WillysAnimator.SetInteger("Attack", attackrandom);
                    WillysAnimator.SetTrigger("AttackTrigger");
                }
            }
        }
    }

    /// <summary>
    /// Invoked one second after a rifle or machine-gun effect spawns, so the next effect can spawn.
    /// </summary>
    public virtual void FireEffectEnd()
    {
        StaticVariables.isFireOn = false;
    }

    /// <summary>
    /// Starts a pistol action. With magazineLoaded set it starts the cartridge clip and marks the
    /// player as reloading; otherwise it plays the shot clip chosen by shoot.
    /// </summary>
    public virtual void ShootToEnemy()
    {
        WillysAnimator.SetTrigger("ShootTrigger");
        if (magazineLoaded)
        {
            StaticVariables.WillyInReload = true;
            // A reload roll of 12 picks cartridge clip 7, otherwise 4 to 6. This pairs with the
            // magazine clip 3, or 1 to 2, chosen in PistolReload.
            if (shoot == 12)
                WillysAnimator.SetInteger("ReLoad", 7);
            else
                WillysAnimator.SetInteger("ReLoad", UnityEngine.Random.Range(4, 7));
        }
        else
        {
            WillysAnimator.SetInteger("Attack", shoot);
        }

        // These two flags arm the pistol branch in Update to spawn the bullet on the shot clip's
        // first frame.
        NextShootActive = false;
        EnemyReactionCall = false;
    }

    /// <summary>
    /// Takes a weapon code; the pistol branch in Update passes 12. It registers the hit, plays the
    /// target enemy's reaction or block, and for codes 12 to 15 spends a round of the matching gun.
    /// </summary>
    public virtual void EnemyReactionEvent(int EnemyReaction)
    {
        EnemyReactionCall = true;
        StaticVariables.EnemyAttack = true;
        // Once the hit is registered, the Attack parameter returns to 0.
        WillysAnimator.SetInteger("Attack", 0);
        AttackAnimationCalled = true;
        // The target's components are cached only while EnemyReactionActive is set. The flag is
        // then cleared, so later hits reuse the same enemy until it is set again.
        if (StaticVariables.EnemyReactionActive)
            if (StaticVariables.EnemyObject != null)
            {
                var Enemy = StaticVariables.EnemyObject;
                EnemyAnimator = Enemy.GetComponent<Animator>();
                EnemyAI = Enemy.GetComponent<PublicEnemyAI>();
                StaticVariables.EnemyReactionActive = false;
            }

        // Nothing plays unless the cached AI reports that the enemy can be hit.
        if (EnemyAI)
            if (EnemyAI.WillyCAnHitEnemy)
            {
                StaticVariables.EnemyReactionPlayed = true;
                var EnemyLogicNo = 0;

                // reaction , Block, both
                switch (EnemyAnimator.name)
                {
                    case "Goblin(Clone)":
                        if (EnemyReaction != 10 && EnemyReaction < 12)
                            EnemyLogicNo = UnityEngine.Random.Range(0, 2);
                        break;
                    case "GiantSpider(Clone)":
                        if (EnemyReaction != 10 && EnemyReaction < 12)
                            EnemyLogicNo = UnityEngine.Random.Range(0, 2);
                        break;
                    case "Warewolf(Clone)":
                        if (EnemyReaction != 10)
                            EnemyLogicNo = UnityEngine.Random.Range(0, 2);
                        break;
                    case "BigFoot(Clone)":
                        if (EnemyReaction != 10)
                            EnemyLogicNo = UnityEngine.Random.Range(0, 2);
                        break;
                    case "Alien(Clone)":
                        if (EnemyReaction != 10 && EnemyReaction < 12)
                            EnemyLogicNo = UnityEngine.Random.Range(0, 2);
                        break;
                    case "GrimReaper(Clone)":
                        if (EnemyReaction != 10)
                            EnemyLogicNo = UnityEngine.Random.Range(0, 2);
                        break;
                    // For the UFO, codes above 11 play a reaction. Lower codes set 2, which no
                    // case below handles, so nothing plays.
                    case "UFO":
                        if (EnemyReaction > 11)
                            EnemyLogicNo = 0;
                        else
                            EnemyLogicNo = 2;
                        break;
                    case "Satan":
                        if (EnemyReaction != 10)
                            EnemyLogicNo = UnityEngine.Random.Range(0, 2);
                        break;
                }

                switch (EnemyLogicNo)
                {
                    case 0:
                        //play reaction
                        EnemyAnimator.SetTrigger("reaction_trigger");
                        EnemyAnimator.SetInteger("reaction_id", EnemyReaction);
                        break;
                    case 1:
                        //play block
                        if (EnemyAnimator.name == "Satan" && EnemyReaction > 11)
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                                EnemyAnimator.SetTrigger("block_trigger1");
                            else
                                EnemyAnimator.SetTrigger("block_trigger");
                        }
                        else
                            EnemyAnimator.SetTrigger("block_trigger");

                        // block_id carries the weapon code, just as reaction_id does for
                        // reactions.
                        EnemyAnimator.SetInteger("block_id", EnemyReaction);
                        break;
                }
            }

        //case 11 bat
        //ball , case 12: pistol 
        switch (EnemyReaction)
        {
            // A refill happens on the shot that finds the magazine empty and does not spend a
            // round. Example: 1/10 becomes 0/10 after a shot, and the next shot gives 6/9.
            case 12:
                if (StaticVariables.pistolBulletCount <= 0)
                {
                    if (StaticVariables.pistolBulletSet > 0)
                    {
                        StaticVariables.pistolBulletCount = 6;
                        StaticVariables.pistolBulletSet -= 1;
                        PlayerPrefs.SetInt("pistolBulletSet", StaticVariables.pistolBulletSet);
                        PlayerPrefs.Save();
                    }
                }
                else
                {
                    StaticVariables.pistolBulletCount -= 1;
                }

                PlayerPrefs.SetInt("pistolBulletCount", StaticVariables.pistolBulletCount);
                PlayerPrefs.Save();
                // The label turns red only when both the magazine and the spare sets are empty;
                // the Select methods restore the colour.
                if (StaticVariables.pistolBulletCount == 0 && StaticVariables.pistolBulletSet == 0)
                    ammoText.color = Color.red;

                break;
            // Shotgun and rifle refill to 10 rounds per set in the same way as the pistol.
            case 13:
                if (StaticVariables.shotgunBulletCount <= 0)
                {
                    if (StaticVariables.shotgunBulletSet > 0)
                    {
                        StaticVariables.shotgunBulletSet -= 1;
                        PlayerPrefs.SetInt("shotgunBulletSet", StaticVariables.shotgunBulletSet);
                        PlayerPrefs.Save();
                        StaticVariables.shotgunBulletCount = 10;
                    }
                }
                else
                {
                    StaticVariables.shotgunBulletCount -= 1;
                }

                PlayerPrefs.SetInt("shotgunBulletCount", StaticVariables.shotgunBulletCount);
                PlayerPrefs.Save();
                if (StaticVariables.shotgunBulletCount == 0 && StaticVariables.shotgunBulletSet == 0)
                    ammoText.color = Color.red;

                break;
            case 14:
                if (StaticVariables.rifleBulletCount <= 0)
                {
                    if (StaticVariables.rifleBulletSet > 0)
                    {
                        StaticVariables.rifleBulletSet -= 1;
                        PlayerPrefs.SetInt("rifleBulletSet", StaticVariables.rifleBulletSet);
                        PlayerPrefs.Save();
                        StaticVariables.rifleBulletCount = 10;
                    }
                }
                else
                {
                    StaticVariables.rifleBulletCount -= 1;
                }

                PlayerPrefs.SetInt("rifleBulletCount", StaticVariables.rifleBulletCount);
                PlayerPrefs.Save();
                if (StaticVariables.rifleBulletCount == 0 && StaticVariables.rifleBulletSet == 0)
                    ammoText.color = Color.red;

                break;
            case 15:
                if (StaticVariables.machinegunBulletCount <= 0)
                {
                    if (StaticVariables.machinegunBulletSet > 0)
                    {
                        StaticVariables.machinegunBulletSet -= 1;
                        PlayerPrefs.SetInt("machinegunBulletSet", StaticVariables.machinegunBulletSet);
                        PlayerPrefs.Save();
                        StaticVariables.machinegunBulletCount = 50;
                    }
                }
                else
                {
                    // The machine gun spends 10 per call, so a set of 50 lasts five calls before
                    // the next refill.
                    StaticVariables.machinegunBulletCount -= 10;
                }

                PlayerPrefs.SetInt("machinegunBulletCount", StaticVariables.machinegunBulletCount);
                PlayerPrefs.Save();
                if (StaticVariables.machinegunBulletCount == 0 && StaticVariables.machinegunBulletSet == 0)
                    ammoText.color = Color.red;

                break;
        }
    }

    /// <summary>
    /// Clears AttackAnimationCalled and zeroes the Reaction and Block animator parameters.
    /// </summary>
    public virtual void ReactionEnd()
    {
        AttackAnimationCalled = false;
        WillysAnimator.SetInteger("Reaction", 0);
        WillysAnimator.SetInteger("Block", 0);
    }

    /// <summary>
    /// Clears the flag that EnemyReactionEvent sets.
    /// </summary>
    public virtual void WillyAnimationEnd()
    {
        AttackAnimationCalled = false;
    }

    /// <summary>
    /// Coroutine: after five seconds of scaled time it sets Move to 100.
    /// </summary>
    public virtual IEnumerator AnimatorIdle()
    {
        yield return new WaitForSeconds(5);
        WillysAnimator.SetInteger("Move", 100);
    }

    /// <summary>
    /// Coroutine: after 0.2 seconds it zeroes shoot and the Shoot animator parameter.
    /// </summary>
    public virtual IEnumerator NextShoot()
    {
        yield return new WaitForSeconds(0.2f);
        shoot = 0;
        WillysAnimator.SetInteger("Shoot", 0);
    }

    /// <summary>
    /// Reopens the pistol and starts a reload once six shots have been fired.
    /// </summary>
    public virtual void PistolAttackEnd()
    {
        PistolCanAttack = true;

        if (BulletCount >= 6)
            PistolReload();
    }

    /// <summary>
    /// Starts the magazine clip. It rolls a new shoot value from 12 to 15 and picks ReLoad 3 when
    /// the roll is 12, otherwise 1 or 2. It also zeroes BulletCount, so the following press fires
    /// instead of reloading again.
    /// </summary>
    public virtual void PistolReload()
    {
        shoot = UnityEngine.Random.Range(12, 16);
        ReLoad = true;
        StaticVariables.WillyInReload = true;
        if (shoot == 12)
            WillysAnimator.SetInteger("ReLoad", 3);
        else
            WillysAnimator.SetInteger("ReLoad", UnityEngine.Random.Range(1, 3));

        WillysAnimator.SetTrigger("ShootTrigger");
        BulletCount = 0;
    }

    /// <summary>
    /// Subtracts the damage from energy and moves the bar down by the same amount. Example: energy
    /// 100 with the bar at y 0 takes 30 damage, leaving 70 energy with the bar at y −30.
    /// </summary>
    public virtual void WillyGotHit(int WillyDamage)
    {
        StaticVariables.WillyEnergy -= WillyDamage;
        var SubAmount = StaticVariables.EnergyLevel.anchoredPosition.y - WillyDamage;
        var imgPos = StaticVariables.EnergyLevel.anchoredPosition;
        imgPos.y = SubAmount;
        StaticVariables.EnergyLevel.anchoredPosition = imgPos;
        // Death needs energy below zero. At exactly zero the player lives, but DodgeOn and
        // DodgeInverseOn refuse to act.
        if (StaticVariables.WillyEnergy < 0)
            WillyDie();

        // Only this path raises WillyReactionEffects; OnlyGotHit applies the same loss without it.
        StaticVariables.WillyReactionEffects = true;
    }

    /// <summary>
    /// Same energy and bar loss as WillyGotHit, without setting the reaction flag.
    /// </summary>
    public virtual void OnlyGotHit(int WillyDamage)
    {
        StaticVariables.WillyEnergy -= WillyDamage;
        var SubAmount = StaticVariables.EnergyLevel.anchoredPosition.y - WillyDamage;
        var imgPos = StaticVariables.EnergyLevel.anchoredPosition;
        imgPos.y = SubAmount;
        StaticVariables.EnergyLevel.anchoredPosition = imgPos;
        if (StaticVariables.WillyEnergy < 0)
            WillyDie();
    }

    public virtual void WillyDie()
    {
        // Hits that land after death do not die again.
        if (StaticVariables.willyDead)
            return;
        StaticVariables.willyDead = true;
        WillysAnimator.SetTrigger("DieTrigger");
        WillysAnimator.SetInteger("DieAction",1);

        // The die effect is found by object name each time it is needed.
        var dieEffectObject = GameObject.Find("WILLY_DIE_EFFECT");
        willy_die_effect  die_fx = dieEffectObject.GetComponent<willy_die_effect>();
        die_fx.enable_die_effects();

        // The normal UI hides at once, and the after-death panel appears 2.5 seconds later through
        // CallAfterDeathUi.
        normal_ui.SetActive(false);
        Invoke("CallAfterDeathUi",2.5f);

    }

    public virtual void CallAfterDeathUi()
    {
        after_death_ui.SetActive(true);
    }

    /// <summary>
    /// Revives the player for gems, and each revive costs 20 more than the last. Example: with 50
    /// gems and a cost of 20, the player keeps 30 gems and the next revive costs 40. GoToHome and
    /// RestartLevel set the cost back to 20.
    /// </summary>
    public virtual void ResumeLife()
    {
        if (StaticVariables.DiamonNo - StaticVariables.reviveGemAmount >= 0)
        {
            StaticVariables.DiamonNo -= StaticVariables.reviveGemAmount;
            StaticVariables.reviveGemAmount += 20;
            PlayerPrefs.SetInt("DiamonNo", StaticVariables.DiamonNo);
            PlayerPrefs.Save();
            DiamondText.text = "x " + StaticVariables.DiamonNo;
            StaticVariables.willyDead = false;
            // Energy 100 with the bar at y 0 is the full state that hits count down from.
            StaticVariables.WillyEnergy = 100;
            var imgPos = StaticVariables.EnergyLevel.anchoredPosition;
            imgPos.y = 0;
            StaticVariables.EnergyLevel.anchoredPosition = imgPos;
            WillysAnimator.SetTrigger("ReLife");
            // Drops any action press held while the player was dead.
            ActionButtonExit();
            var dieEffectObject = GameObject.Find("WILLY_DIE_EFFECT");
            willy_die_effect  die_fx = dieEffectObject.GetComponent<willy_die_effect>();
            die_fx.disable_die_effects();

            normal_ui.SetActive(true);
            after_death_ui.SetActive(false);
        }
        else
        {
            // Too few gems opens the gem store instead, and the player stays dead.
            gemStorePanal.SetActive(true);
        }
        
    }

    /// <summary>
    /// Freezes scaled time; Gameplay restores it.
    /// </summary>
    public virtual void IsGamePause()
    {
        Time.timeScale = 0;
    }

    public virtual void Gameplay()
    {
        // Resumes scaled time and clears the panel flag set by the menu and store methods.
        Time.timeScale = 1;
        StaticVariables.IsPanelActive = false;
    }

    public virtual void ActionButtonClicked()
    {
        // Update reads doAction on the next frame for the held weapon.
        doAction = true;
        StaticVariables.actionEnter = true;
        print("doAction in clicked" + doAction);
    }

    public virtual void ActionButtonExit()
    {
        doAction = false;
        // actionEnter stays set for the bat and ball, read from the weapon index Update last
        // published.
        if (StaticVariables.whatWeaponHolding != 5)
            if (StaticVariables.whatWeaponHolding != 0)
                StaticVariables.actionEnter = false;
    }

    public virtual void WeaponSelectionMenuOn()
    {
        // These flags end any pending pistol shot, so no bullet spawns for it and the next press
        // can fire. Time then stops while the menu is open.
        NextShootActive = true;
        EnemyReactionCall = true;
        Time.timeScale = 0;
        StaticVariables.IsPanelActive = true;
    }

    /// <summary>
    /// The Select methods share one pattern: they set the aim angle and labels, move the old weapon
    /// to state 1 and hide its model, show and mark the new weapon as state 2, reload its upgrade
    /// UI, and set WeaponDamage and animator parameters.
    /// </summary>
    public virtual void BaseBallBatSelect()
    {
        StaticVariables.attackAngle = 35f;
        ammoText.text = string.Empty;
        weaponName.text = "BASEBALL BAT";
        weaponProps.text = "DAMAGE    5 \n INFINITE ";
        WillysAnimator.SetLayerWeight(1, 0);
        StaticVariables.WillyInReload = false;
        // The old weapon must be demoted before WhichWeapon changes, because the same index is
        // used for both steps.
        StaticVariables.WeaponState[WhichWeapon] = 1;
        if (WhichWeapon < 5)
            WeaponsArray[WhichWeapon].SetActive(false);

        WeaponsArray[0].SetActive(true);

        WhichWeapon = 0;
        StaticVariables.WeaponState[WhichWeapon] = 2;
        
        WillysAnimator.SetFloat("WeaponIdle", 12);
        WillysAnimator.SetInteger("WhichWeapon", 0);
        WillysAnimator.SetInteger("dodge", 1);
        // Damage is base times the saved upgrade multiplier, which weaponstripe loads.
        weaponstripe();
        WeaponDamage = (int) (4 * StaticVariables.damageUpgrade[WhichWeapon]);
    }

    public virtual void BallSelect()
    {
        // The ball has no model in WeaponsArray, so only the previous weapon is hidden here.
        print("ball select fromm player");
        StaticVariables.attackAngle = 20f;
        ammoText.text = string.Empty;
        weaponName.text = "BASEBALL";
        weaponProps.text = "DAMAGE    6 \n INFINITE ";
        WillysAnimator.SetLayerWeight(1, 0);
        StaticVariables.WillyInReload = false;
        StaticVariables.WeaponState[WhichWeapon] = 1;
        if (WhichWeapon < 5)
            WeaponsArray[WhichWeapon].SetActive(false);


        WhichWeapon = 5;
        StaticVariables.WeaponState[WhichWeapon] = 2;
        weaponstripe();
        // The ball's base is 3, so at the full multiplier of 2.5 the damage is (int)7.5, which is
        // 7.
        WeaponDamage = (int) (3 * StaticVariables.damageUpgrade[WhichWeapon]);
        WillysAnimator.SetFloat("WeaponIdle", 1);
        WillysAnimator.SetInteger("WhichWeapon", 0);
        WillysAnimator.SetInteger("dodge", 1);
    }

    public virtual void PistolSelect()
    {
        StaticVariables.attackAngle = 20f;
        // A red label signals that both the magazine and the spare sets are empty; any ammo left
        // restores the normal colour.
        if (StaticVariables.pistolBulletCount == 0 && StaticVariables.pistolBulletSet == 0)
            ammoText.color = Color.red;
        else
            ammoText.color = new Color(0.561f, 0.984f, 1f, 1f);

        weaponName.text = "PISTOL";
        weaponProps.text = "DAMAGE 10 \n ";
        WillysAnimator.SetLayerWeight(1, 0);
        StaticVariables.WillyInReload = false;
        StaticVariables.WeaponState[WhichWeapon] = 1;
        if (WhichWeapon < 5)
            WeaponsArray[WhichWeapon].SetActive(false);

        WeaponsArray[1].SetActive(true);

        WhichWeapon = 1;
        StaticVariables.WeaponState[WhichWeapon] = 2;
        
        weaponstripe();
        // Example: a multiplier of 1.5 gives 10 × 1.5 = 15 damage.
        WeaponDamage = (int) (10 * StaticVariables.damageUpgrade[WhichWeapon]);
        WillysAnimator.SetFloat("WeaponIdle", UnityEngine.Random.Range(2, 4));
        WillysAnimator.SetInteger("WhichWeapon", 1);
        WillysAnimator.SetInteger("dodge", 2);
    }

    public virtual void ShotGunSelect()
    {
        StaticVariables.attackAngle = 20f;
        if (StaticVariables.shotgunBulletCount == 0 && StaticVariables.shotgunBulletSet == 0)
            ammoText.color = Color.red;
        else
            ammoText.color = new Color(0.561f, 0.984f, 1f, 1f);
        weaponName.text = "SHOTGUN";
        weaponProps.text = "DAMAGE 10 \n ";
        WillysAnimator.SetLayerWeight(1, 0);
        StaticVariables.WillyInReload = false;
        StaticVariables.WeaponState[WhichWeapon] = 1;
        if (WhichWeapon < 5)
            WeaponsArray[WhichWeapon].SetActive(false);

        WeaponsArray[2].SetActive(true);

        WhichWeapon = 2;
        StaticVariables.WeaponState[WhichWeapon] = 2;
        
        weaponstripe();
        // The shotgun's base is 45, so a multiplier of 2 gives 90.
        WeaponDamage = (int) (45 * StaticVariables.damageUpgrade[WhichWeapon]);
        WillysAnimator.SetFloat("WeaponIdle", UnityEngine.Random.Range(4, 6));
        WillysAnimator.SetInteger("WhichWeapon", 0);
        WillysAnimator.SetInteger("dodge", 2);
    }

    public virtual void RifleSelect()
    {
        StaticVariables.attackAngle = 20f;
        if (StaticVariables.rifleBulletCount == 0 && StaticVariables.rifleBulletSet == 0)
            ammoText.color = Color.red;
        else
            ammoText.color = new Color(0.561f, 0.984f, 1f, 1f);
        weaponName.text = "ASSAULT RIFLE";
        weaponProps.text = "DAMAGE 15 \n ";
        // Animator layer 1 is weighted fully for the rifle and machine gun, and zero for every
        // other weapon.
        WillysAnimator.SetLayerWeight(1, 1);
        StaticVariables.WillyInReload = false;
        StaticVariables.WeaponState[WhichWeapon] = 1;
        if (WhichWeapon < 5)
            WeaponsArray[WhichWeapon].SetActive(false);

        WeaponsArray[3].SetActive(true);

        WhichWeapon = 3;
        StaticVariables.WeaponState[WhichWeapon] = 2;
        weaponstripe();
        // The rifle's base is 100, so the full 2.5 multiplier gives 250.
        WeaponDamage = (int) (100 * StaticVariables.damageUpgrade[WhichWeapon]);
        
        WillysAnimator.SetFloat("WeaponIdle", UnityEngine.Random.Range(6, 9));
        WillysAnimator.SetInteger("WhichWeapon", 4);
        WillysAnimator.SetInteger("dodge", 3);
    }

    public virtual void MachineGunSelect()
    {
        StaticVariables.attackAngle = 20f;
        if (StaticVariables.machinegunBulletCount == 0 && StaticVariables.machinegunBulletSet == 0)
            ammoText.color = Color.red;
        else
            ammoText.color = new Color(0.561f, 0.984f, 1f, 1f);
        weaponName.text = "MACHINE GUN";
        weaponProps.text = "DAMAGE 25 \n ";
        WillysAnimator.SetLayerWeight(1, 1);
        StaticVariables.WillyInReload = false;
        StaticVariables.WeaponState[WhichWeapon] = 1;
        if (WhichWeapon < 5)
            WeaponsArray[WhichWeapon].SetActive(false);
        WeaponsArray[4].SetActive(true);
        WhichWeapon = 4;
        StaticVariables.WeaponState[WhichWeapon] = 2;
        weaponstripe();
        // The machine gun's base is 150, so a multiplier of 1.5 gives 225.
        WeaponDamage = (int) (150 * StaticVariables.damageUpgrade[WhichWeapon]);
        
        WillysAnimator.SetFloat("WeaponIdle", UnityEngine.Random.Range(9, 12));
        WillysAnimator.SetInteger("Move", 0); //idle
        WillysAnimator.SetInteger("WhichWeapon", 5);
        WillysAnimator.SetInteger("dodge", 3);
    }

    /// <summary>
    /// Returns to the bare-handed state that Start begins in, with a base damage of 1.
    /// </summary>
    public virtual void HandSelect()
    {
        ammoText.text = string.Empty;
        StaticVariables.attackAngle = 30f;
        weaponName.text = "HAND";
        weaponProps.text = "DAMAGE 3 \n INFINITE";
        WillysAnimator.SetLayerWeight(1, 0);
        StaticVariables.WillyInReload = false;
        StaticVariables.WeaponState[WhichWeapon] = 1;
        if (WhichWeapon < 5)
            WeaponsArray[WhichWeapon].SetActive(false);

        WhichWeapon = 6;
        StaticVariables.WeaponState[WhichWeapon] = 2;
        weaponstripe();
        WeaponDamage = (int) (1 * StaticVariables.damageUpgrade[WhichWeapon]);

        WillysAnimator.SetFloat("WeaponIdle", 0);
        WillysAnimator.SetInteger("WhichWeapon", 0);
        WillysAnimator.SetInteger("dodge", 1);
    }

    public virtual void GoToHome()
    {
        // Shared state is cleared and time restarted before leaving, so a paused game does not
        // load paused.
        ResetFunction();
        Time.timeScale = 1;
        StaticVariables.reviveGemAmount = 20;

        SceneManager.LoadScene("MainMenu");
    }

    public virtual void RestartLevel()
    {
        ResetFunction();
        Time.timeScale = 1;
        StaticVariables.reviveGemAmount = 20;

        // Reloads the scene that is open now, by its build index.
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Returns the shared static state to level-start values before a scene change. Gems, ammo and
    /// upgrades stay as they are, because they live in PlayerPrefs and are reloaded by Start.
    /// </summary>
    public virtual void ResetFunction()
    {
        print("reset");
        // Every WeaponState entry goes to 0, so the next Start decides the unlocks again.
        for (var i = 0; i < StaticVariables.WeaponState.Length; i++)
            StaticVariables.WeaponState[i] = 0;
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
        // EnergyLevel is cleared here, and the next Start finds the bar again by name.
        StaticVariables.EnergyLevel = null;
        StaticVariables.muteMusic = false;
        StaticVariables.willyDead = false;
        AudioListener.pause = false;
        StaticVariables.attackAngle = 30f;
        StaticVariables.actionEnter = false;
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        // Touching the object named Hell_Line resets state and loads the Hell scene.
        if (col.name == "Hell_Line")
        {
            ResetFunction();
            SceneManager.LoadScene("Hell");
        }
    }

    public virtual void DodgeOn()
    {
        // A dodge is refused while one is already playing or when energy is zero or below;
        // DodgeInverseOn follows the same rule.
        if (!WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("dodge") && StaticVariables.WillyEnergy > 0)
            WillysAnimator.SetTrigger("dodgeTrigger");
    }

    public virtual void DodgeInverseOn()
    {
        if (!WillysAnimator.GetCurrentAnimatorStateInfo(0).IsTag("dodge") && StaticVariables.WillyEnergy > 0)
            WillysAnimator.SetTrigger("dodgeInverseTrigger");
    }

    /// <summary>
    /// Buys one spare set for the held gun, at prices of 1, 2, 5 and 10 gems for indices 1 to 4.
    /// Example: holding the rifle with 7 gems adds one rifle set and leaves 2 gems. The bat, ball
    /// and hand match no case.
    /// </summary>
    public virtual void BuyBullet()
    {
        if(StaticVariables.DiamonNo > 0)
        {
            switch (WhichWeapon)
            {
                case 1:
                    if(StaticVariables.DiamonNo >= pistolSetGemCount)
                    {
                        StaticVariables.pistolBulletSet += 1;
                        PlayerPrefs.SetInt("pistolBulletSet", StaticVariables.pistolBulletSet);
                        PlayerPrefs.Save();
                        StaticVariables.DiamonNo -= pistolSetGemCount;
                        PlayerPrefs.SetInt("DiamonNo", StaticVariables.DiamonNo);
                        PlayerPrefs.Save();
                        indicationText.text = "AMMO ADDED";
                    }
                    
                    break;
                case 2:

                    if (StaticVariables.DiamonNo >= shotgunSetGemCount)
                    {
                        indicationText.text = "AMMO ADDED";
                        StaticVariables.shotgunBulletSet += 1;
                        PlayerPrefs.SetInt("shotgunBulletSet", StaticVariables.shotgunBulletSet);
                        PlayerPrefs.Save();
                        StaticVariables.DiamonNo -= shotgunSetGemCount;
                        PlayerPrefs.SetInt("DiamonNo", StaticVariables.DiamonNo);
                        PlayerPrefs.Save();
                    }else{
                        indicationText.text = "NOT ENOUGH GEMS";
                        diamondGlow.SetActive(true);
                    }
                    break;
                case 3:
                    if (StaticVariables.DiamonNo >= rifileSetGemCount)
                    {
                        indicationText.text = "AMMO ADDED";
                        StaticVariables.rifleBulletSet += 1;
                        PlayerPrefs.SetInt("rifleBulletSet", StaticVariables.rifleBulletSet);
                        PlayerPrefs.Save();
                        StaticVariables.DiamonNo -= rifileSetGemCount;
                        PlayerPrefs.SetInt("DiamonNo", StaticVariables.DiamonNo);
                        PlayerPrefs.Save();
                    }else{
                        indicationText.text = "NOT ENOUGH GEMS";
                        diamondGlow.SetActive(true);
                    }
                    break;
                case 4:
                    if (StaticVariables.DiamonNo >= machinegunSetGemCount)
                    {
                        indicationText.text = "AMMO ADDED";
                        StaticVariables.machinegunBulletSet += 1;
                        PlayerPrefs.SetInt("machinegunBulletSet", StaticVariables.machinegunBulletSet);
                        PlayerPrefs.Save();
                        StaticVariables.DiamonNo -= machinegunSetGemCount;
                        PlayerPrefs.SetInt("DiamonNo", StaticVariables.DiamonNo);
                        PlayerPrefs.Save();
                    }else{
                        indicationText.text = "NOT ENOUGH GEMS";
                        diamondGlow.SetActive(true);
                    }
                    break;
            }
            // This runs whenever there are any gems, whether or not a set was bought.
            ammoText.color = new Color(0.561f, 0.984f, 1f, 1f);
        }else{
            indicationText.text = "NOT ENOUGH GEMS";
            diamondGlow.SetActive(true);
        }
        
        DiamondText.text = "x " + StaticVariables.DiamonNo;
        
        
    }

    /// <summary>
    /// Raises the held weapon's multiplier by 0.5, capped at 2.5, and raises its next price.
    /// Example: a pistol at 1 with a price of 10 and 12 gems leaves 2 gems, a multiplier of 1.5 and
    /// a price of 15.
    /// </summary>
    public virtual void damageUpgradeFunction()
    {
        if (StaticVariables.damageUpgrade[WhichWeapon] < 2.5f)
        {
            if (StaticVariables.DiamonNo - StaticVariables.diamondCountUpgrade[WhichWeapon] >= 0)
            {
                indicationText.text = "WEAPON UPGRADED";
                StaticVariables.DiamonNo -= StaticVariables.diamondCountUpgrade[WhichWeapon];
                PlayerPrefs.SetInt("DiamonNo", StaticVariables.DiamonNo);
                PlayerPrefs.Save();
                DiamondText.text = "x " + StaticVariables.DiamonNo;
                print("upgrade");
                StaticVariables.damageUpgrade[WhichWeapon] = StaticVariables.damageUpgrade[WhichWeapon] + 0.5f;
                // This value is written to disk by the Save call a few lines below.
                PlayerPrefs.SetFloat("damageUpgrade" + WhichWeapon, StaticVariables.damageUpgrade[WhichWeapon]);
                int valueIncreNo = 0;
                // The price rises by 5 for the bat, pistol, shotgun and ball, and by 10 for the
                // rifle and machine gun. The hand keeps 0, so its price does not change.
                switch (WhichWeapon)
                {
                    case 0:
                        valueIncreNo = 5;
                        break;
                    case 1:
                        valueIncreNo = 5;
                        break;
                    case 2:
                        valueIncreNo = 5;
                        break;
                    case 5:
                        valueIncreNo = 5;
                        break;

                    case 3:
                        valueIncreNo = 10;
                        break;
                    case 4:
                        valueIncreNo = 10;
                        break;
                }

                StaticVariables.diamondCountUpgrade[WhichWeapon] =
                    StaticVariables.diamondCountUpgrade[WhichWeapon] + valueIncreNo;
                PlayerPrefs.SetInt("diamondCountUpgrade" + WhichWeapon, StaticVariables.diamondCountUpgrade[WhichWeapon]);
                PlayerPrefs.Save();
                weaponstripe();
                // Reselecting the held weapon gives it the new damage.
                GetComponent<PatchPos>().PatchOn();
            }
            else
            {
                indicationText.text = "NOT ENOUGH GEMS";
                diamondGlow.SetActive(true);
            }
        }
        else
        {
            indicationText.text = "FULLY UPGRADED";
        }
    }

    /// <summary>
    /// Loads the held weapon's saved multiplier, with a default of 1, and draws the upgrade bar,
    /// level label and button for it. It also reloads the saved upgrade price.
    /// </summary>
    public virtual void weaponstripe()
    {
        StaticVariables.damageUpgrade[WhichWeapon] = PlayerPrefs.GetFloat("damageUpgrade" + WhichWeapon, 1f);
        // The hand always shows a full stripe at 1X with the upgrade button hidden, whatever its
        // multiplier.
        if (WhichWeapon == 6)
        {
            var stripeScale = weaponStripe.rectTransform.localScale;
            stripeScale.x = 1;
            weaponStripe.rectTransform.localScale = stripeScale;
            levelDamage.text = "1X";
            upgradeButton.SetActive(false);
            fullupgradeText.SetActive(true);
        }
        else if (StaticVariables.damageUpgrade[WhichWeapon] == 2.5f)
        {
            var stripeScale = weaponStripe.rectTransform.localScale;
            stripeScale.x = 0.99f;
            weaponStripe.rectTransform.localScale = stripeScale;
            levelDamage.text = "4X";
            upgradeButton.SetActive(false);
            fullupgradeText.SetActive(true);
        }
        else if (StaticVariables.damageUpgrade[WhichWeapon] == 2f)
        {
            var stripeScale = weaponStripe.rectTransform.localScale;
            stripeScale.x = 0.66f;
            weaponStripe.rectTransform.localScale = stripeScale;
            levelDamage.text = "3X";
            upgradeButton.SetActive(true);
            fullupgradeText.SetActive(false);
        }
        else if (StaticVariables.damageUpgrade[WhichWeapon] == 1.5f)
        {
            var stripeScale = weaponStripe.rectTransform.localScale;
            stripeScale.x = 0.33f;
            weaponStripe.rectTransform.localScale = stripeScale;
            levelDamage.text = "2X";
            upgradeButton.SetActive(true);
            fullupgradeText.SetActive(false);
        }
        else if (StaticVariables.damageUpgrade[WhichWeapon] == 1f)
        {
            var stripeScale = weaponStripe.rectTransform.localScale;
            stripeScale.x = 0f;
            weaponStripe.rectTransform.localScale = stripeScale;
            levelDamage.text = "1X";
            upgradeButton.SetActive(true);
            fullupgradeText.SetActive(false);
        }

        // The saved price wins, and the in-memory value is used only as the default when no key
        // exists.
        StaticVariables.diamondCountUpgrade[WhichWeapon] =
            PlayerPrefs.GetInt("diamondCountUpgrade" + WhichWeapon, StaticVariables.diamondCountUpgrade[WhichWeapon]);
        diamondCountDamage.text = string.Empty + StaticVariables.diamondCountUpgrade[WhichWeapon];
    }

    /// <summary>
    /// Adds gems, persists the total, and updates both counters at once rather than waiting for
    /// LateUpdate.
    /// </summary>
    public virtual void AddDiamonds(int diamondCount)
    {
        StaticVariables.DiamonNo += diamondCount;
        PlayerPrefs.SetInt("DiamonNo", StaticVariables.DiamonNo);
        PlayerPrefs.Save();

        DiamondText.text = "x " + StaticVariables.DiamonNo;
        diamondStoreCount.text = DiamondText.text;
    }

    /// <summary>
    /// Each particle collision costs 5 energy and moves the bar as WillyGotHit does, without
    /// setting the reaction flag.
    /// </summary>
    public virtual void OnParticleCollision(GameObject other)
    {
        StaticVariables.WillyEnergy -= 5;
        var SubAmount = StaticVariables.EnergyLevel.anchoredPosition.y - 5;
        var imgPos = StaticVariables.EnergyLevel.anchoredPosition;
        imgPos.y = SubAmount;
        StaticVariables.EnergyLevel.anchoredPosition = imgPos;
        if (StaticVariables.WillyEnergy < 0)
            WillyDie();
    }

    public virtual void EnableDiamondBuy()
    {
        // Pauses the game and refreshes the store's count before the store is shown.
        Time.timeScale = 0;
        StaticVariables.IsPanelActive = true;
        diamondStoreCount.text = "x " + StaticVariables.DiamonNo;
    }

    public void Main()
    {
    }
}
