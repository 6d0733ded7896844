/*
 * Drives one spider enemy that chases the player, picks the player's target, and runs venom and
 * web attacks. Each frame Update measures distance to the player, line-casts toward them, and uses
 * hit distance and facing angle to decide the outline highlight, focus in shared StaticVariables,
 * and which attack trigger to set on the Animator. Animation events then reset animator integers,
 * release the shared attack lock, apply damage, and spawn web projectiles. Instance indices in
 * StaticVariables are shared with other enemies, so a spider that dies hands its index to the
 * highest-numbered one.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpiderAI : MonoBehaviour {
    /// <summary>
    /// Hit distance below which the spider stops walking and attacks instead of approaching.
    /// </summary>
    public float EnemyFireDistance = 0.55f;
    /// <summary>
    /// Lower bound for the venom attack: distances from this up to EnemyFireDistance pick venom,
    /// and distances below it go to the random walk-or-web branch.
    /// </summary>
    public float PoisonAttack;
    /// <summary>
    /// Chase radius, compared squared against the player offset so no square root is needed.
    /// </summary>
    public float maxDistance = 5f;
    public float maxDistanceSquared;
    public GameObject RayStartObject;
    public bool WillyCAnHitEnemy;
    public bool WillyBackAttack;
    protected Vector3 startPosition;
    public int ThisEnemyHealth = 10;
    bool dieAnimOn;
    public PublicEnemyAI PublicScript;
    public PlayerDetection WillyPlayerScript;
    public bool SpiderWalk;
    /// <summary>
    /// One-based spawn order, compared against StaticVariables.EnemyLock and rewritten when another
    /// enemy dies.
    /// </summary>
    public int localIndex;
    public int prevIndex;
    /// <summary>
    /// True only while this spider has focus and the line-cast hit is in the band between 3 and 3.7
    /// units.
    /// </summary>
    public bool SpecialMove;
    public PublicEnemyAI ForAngleCheck;

    public GameObject SpiderKomb;
    public GameObject SpiderWeb;
    public GameObject spider_venom;

    public effect_setting effects;

    public Shader outline_difuse;
    public Shader difuse;

    public Transform lifeBar;
    public float lifeBarRatio;
    /// <summary>
    /// Health captured at Start, used as the full-health reference for life bar colour thresholds.
    /// </summary>
    public int enemyHelthConst;

    /// <summary>
    /// Set after the first live frame so the scene lookup for the venom point happens once.
    /// </summary>
    bool once_bool;

    public virtual void Awake() {
        // The shared counter is incremented before it is read, so the first spider gets index 1,
        // the second 2, and so on.
        StaticVariables.EnemyNo_Instatntiate++;
        localIndex = StaticVariables.EnemyNo_Instatntiate;
    }

    public virtual void Start() {
        // The child "LifeBar", the child "RayStartPoint" and a scene object named "Willy_IN_Tpose"
        // must exist, or the lookups below throw.
        lifeBar = transform.FindChild("LifeBar");
        lifeBarHandle();
        enemyHelthConst = ThisEnemyHealth;

        outline_difuse = Shader.Find("Outlined/Diffuse");
        difuse = Shader.Find("Legacy Shaders/Diffuse");

        playerObject = GameObject.Find("Willy_IN_Tpose");
        RayStartObject = transform.Find("RayStartPoint").gameObject;
        PublicScript = GetComponent<PublicEnemyAI>();
        WillyPlayerScript = playerObject.GetComponent<PlayerDetection>();
        EnemyAnimator = GetComponent<Animator>();
        Willy_Animator = playerObject.GetComponent<Animator>();
        startPosition = transform.position;
        agent = GetComponent<NavMeshAgent>();
        ForAngleCheck = PublicScript;
        // The spider that runs Start last becomes the initial shared focus.
        StaticVariables.EnemyObject = transform;
        StaticVariables.EnemyReactionActive = true;
    }

    private Animator EnemyAnimator;
    public GameObject playerObject;
    public NavMeshAgent agent;
    private Animator Willy_Animator;

    public virtual void Update() {
        if (!StaticVariables.willyDead) {
            if (!once_bool) {
                spider_venom = GameObject.Find("spider_venom_point");
                if (spider_venom != null)
                    spider_venom.SetActive(false);
                once_bool = true;
            }
            // Takes over a dead enemy's index: with spiders 1, 2 and 3, if spider 2 dies the
            // correction value is 3, so spider 3 becomes index 2 and clears the request.
            if (StaticVariables.EnemyIndexCorrectn == localIndex) {
                localIndex = StaticVariables.EnemyDeadIndex;
                StaticVariables.EnemyIndexCorrectn = 0;
            }
            float squaredMaxDistance = maxDistance * maxDistance;
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            // Offset from spider to player, reused later for the in-front dot-product check.
            Vector3 toOther = playerObject.transform.localPosition - transform.localPosition;
            bool enemyInRange = toOther.sqrMagnitude < squaredMaxDistance;
            StaticVariables.EnemyInRange = enemyInRange;
            if (enemyInRange) {
                agent.SetDestination(playerObject.transform.position);
                transform.LookAt(agent.steeringTarget);
                EnemyAnimator.SetBool("move", true);
                RaycastHit hit = default(RaycastHit);
                Vector3 rayStart = RayStartObject.transform.position;
                // Aims 0.3 units above the player's pivot so the line reaches the player's
                // collider rather than the ground.
                Vector3 playerPos = playerObject.transform.position + new Vector3(0f, 0.3f, 0f);
                if (Physics.Linecast(rayStart, playerPos, out hit)) {
                    Debug.DrawLine(rayStart, playerPos, Color.white);
                    if (hit.collider.name == "Willy_IN_Tpose") {
                        // Two-step band test: 3.2 gives true, 2.5 and 3.9 give false.
                        bool specialMovePossibility = hit.distance < 3.7f;
                        if (specialMovePossibility) {
                            specialMovePossibility = hit.distance > 3f;
                        }
                        if (hit.distance < StaticVariables.WillyHitDistance || specialMovePossibility) {
                            // Angle between the player's forward and the direction from the player
                            // to the spider; 0 means the player looks straight at this spider,
                            // above 150 means the spider is behind the player.
                            Vector3 fromPlayer = transform.position - playerObject.transform.localPosition;
                            Vector3 playerForward = playerObject.transform.forward;
                            float angle = Vector3.Angle(fromPlayer, playerForward);
                            PublicScript.WillyangleDot = angle;
                            // This spider takes focus only if the player faces it within
                            // attackAngle, and then only if there is no focus, the current focus
                            // has no PublicEnemyAI, or the current focus's angle is not smaller
                            // than this one. The assignment to ForAngleCheck inside the condition
                            // is a side effect that keeps the last compared enemy.
                            if (PublicScript.WillyangleDot < StaticVariables.attackAngle && (StaticVariables.EnemyObject == null || !(ForAngleCheck = StaticVariables.EnemyObject.GetComponent<PublicEnemyAI>()) || ForAngleCheck.WillyangleDot >= PublicScript.WillyangleDot)) {
                                // EnemyReactionActive is raised only when focus actually moves to
                                // this spider, not on every frame it keeps it.
                                if (StaticVariables.EnemyObject != transform) {
                                    StaticVariables.EnemyObject = transform;
                                    StaticVariables.EnemyReactionActive = true;
                                }
                                // Swaps the first child's first material to the outline shader as
                                // the visible focus cue; the branches below restore the plain
                                // diffuse shader.
                                transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = outline_difuse;
                                lifeBar.gameObject.SetActive(true);
                                lifeBarHandle();
                                StaticVariables.EnemyAtFocus = transform;
                                if (specialMovePossibility) {
                                    SpecialMove = true;
                                }
                                else {
                                    SpecialMove = false;
                                }
                                PublicScript.WillyCAnHitEnemy = true;
                            }
                            else {
                                PublicScript.WillyCAnHitEnemy = false;
                                SpecialMove = false;
                                transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = difuse;
                                lifeBar.gameObject.SetActive(false);
                            }
                        }
                        else {
                            SpecialMove = false;
                            PublicScript.WillyCAnHitEnemy = false;
                            transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = difuse;
                            lifeBar.gameObject.SetActive(false);
                            // Gives up shared focus only if this spider holds it, so another
                            // enemy's focus is left alone.
                            if (StaticVariables.EnemyAtFocus == transform)
                                StaticVariables.EnemyAtFocus = null;
                        }
                        // Close-range section: with the default 0.55, a hit at 0.4 attacks and a
                        // hit at 0.6 keeps walking.
                        if (!(hit.distance >= EnemyFireDistance)) {
                            if (hit.distance >= PoisonAttack) {
                                EnemyAnimator.SetBool("move", false);
                                // Positive when the player is ahead of the spider; the offset is
                                // not normalised, so 0.25 is in world units times distance.
                                float checkEnemyFront = Vector3.Dot(toOther, forward);
                                WillyBackAttack = PublicScript.WillyangleDot > 150;
                                // When the player is in front of the spider or has turned their
                                // back to it, and this spider is not the locked enemy, it only
                                // stands still with attack_id 0.
                                if ((checkEnemyFront > 0.25f || WillyBackAttack) && localIndex != StaticVariables.EnemyLock) {
                                    EnemyAnimator.SetBool("move", false);
                                    EnemyAnimator.SetInteger("attack_id", 0);
                                    if (StaticVariables.EnemyNo_Instatntiate == 1) {
                                        localIndex = 1;
                                    }
                                }
                                else if (!StaticVariables.EnemyReactionPlayed && !Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("WillyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyReactions") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyBlocks") && EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle")) {
                                    if (spider_venom != null)
                                        spider_venom.SetActive(true);

                                    effects = gameObject.GetComponent("effect_setting") as effect_setting;
                                    // Looks up effect_setting by name at each attack; the
                                    // component must be on the same object.
                                    effects.spider_venom_enable();

                                    // Claims the shared attack lock, which EnemyAttackEndEvent
                                    // releases.
                                    StaticVariables.LockAttackingEnemy = true;
                                    EnemyAnimator.SetInteger("attack_id", 1);
                                    EnemyAnimator.SetTrigger("attack_trigger");
                                }
                            }
                            else {
                                // Integer Range excludes the upper bound, so this is 1 or 2 with
                                // equal odds: 1 walks, 2 tries a web attack.
                                int walkOrAttack = UnityEngine.Random.Range(1, 3);
                                if (walkOrAttack == 1) {
                                    EnemyAnimator.SetBool("move", true);
                                }
                                else if (!SpiderWalk) {
                                    float checkEnemyFront = Vector3.Dot(toOther, forward);
                                    WillyBackAttack = PublicScript.WillyangleDot > 150;
                                    if ((checkEnemyFront > 0.25f || WillyBackAttack) && localIndex != StaticVariables.EnemyLock) {
                                        EnemyAnimator.SetBool("move", false);
                                        EnemyAnimator.SetInteger("attack_id", 0);
                                        if (StaticVariables.EnemyNo_Instatntiate == 1) {
                                            localIndex = 1;
                                        }
                                    }
                                    else if (!StaticVariables.EnemyReactionPlayed && !Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("WillyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyReactions") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyBlocks") && EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle")) {
                                        StaticVariables.LockAttackingEnemy = true;
                                        // SpiderWalk blocks further web attacks until
                                        // WebAttackSpiderDelay clears it 4 or 5 seconds later.
                                        SpiderWalk = true;
                                        StartCoroutine(WebAttackSpiderDelay());
                                        EnemyAnimator.SetInteger("attack_id", 2);
                                        EnemyAnimator.SetTrigger("attack_trigger");
                                    }
                                }
                            }
                        }
                    }
                    else if (hit.collider.name == "DeadWilly") {
                        EnemyAnimator.SetBool("move", false);
                        // The spider removes itself once the line reaches the dead-player object.
                        UnityEngine.Object.Destroy(gameObject);
                    }
                    else {
                        // Something else blocks the line, so the spider keeps walking and the
                        // player cannot hit it.
                        EnemyAnimator.SetBool("move", true);
                        PublicScript.WillyCAnHitEnemy = false;
                        StaticVariables.WillyBackAngle = false;
                    }
                }
                else {
                    EnemyAnimator.SetBool("move", false);
                    PublicScript.WillyCAnHitEnemy = false;
                    StaticVariables.WillyBackAngle = false;
                }
            }
            else {
                EnemyAnimator.SetBool("move", false);
                PublicScript.WillyCAnHitEnemy = false;
                StaticVariables.WillyBackAngle = false;
            }
        }
    }

    /// <summary>
    /// Clears the attack, reaction and block selectors at attack start so the triggers do not fire
    /// again on the next transition.
    /// </summary>
    public virtual void EnemyAttackStartEvent() {
        EnemyAnimator.SetInteger("reaction_id", 0);
        EnemyAnimator.SetInteger("block_id", 0);
        EnemyAnimator.SetInteger("attack_id", 0);
    }

    public virtual void EnemyAttackEndEvent() {
        StaticVariables.EnemyLock = 0;
        // Picks a follow-up animation 1, 2 or 3 and releases the shared attack lock.
        int afterAttack = UnityEngine.Random.Range(1, 4);
        StaticVariables.LockAttackingEnemy = false;
        EnemyAnimator.SetInteger("afterAttack", afterAttack);
    }

    public virtual void EnemyReadyFightStartEvent() {
        EnemyAnimator.SetInteger("afterAttack", 0);
    }

    int attackId;

    public virtual void EnemyReadyFightEndEvent() {
        attackId = 0;
    }

    /// <summary>
    /// When the spider struck from behind the player, the player always plays reaction 5; otherwise
    /// a 50/50 roll picks a block or a reaction with reactionId.
    /// </summary>
    public virtual void WillyReactionEvent(int reactionId) {
        EnemyAnimator.SetInteger("reaction_id", 0);
        EnemyAnimator.SetInteger("block_id", 0);
        EnemyAnimator.SetInteger("attack_id", 0);
        if (WillyBackAttack) {
            StaticVariables.WillyReactionEffects = true;
            Willy_Animator.SetTrigger("ReactionTrigger");
            Willy_Animator.SetInteger("Reaction", 5);
        }
        else {
            int reactionOrBlock = UnityEngine.Random.Range(0, 2);
            // Range(0, 2) yields 0 or 1, so the default case handles 1 as a block.
            switch (reactionOrBlock) {
                default:
                    Willy_Animator.SetTrigger("BlockTrigger");
                    Willy_Animator.SetInteger("Block", reactionId);
                    Willy_Animator.SetInteger("Reaction", 0);
                    break;
                case 0:
                    Willy_Animator.SetTrigger("ReactionTrigger");
                    Willy_Animator.SetInteger("Reaction", reactionId);
                    Willy_Animator.SetInteger("Block", 0);
                    break;
            }
        }
    }

    public virtual void EnemyReactionStartEvent() {
        EnemyAnimator.SetInteger("reaction_id", 0);
        StaticVariables.EnemyReactionPlayed = false;
        // Damage comes from the player's current weapon: 10 health minus 3 damage leaves 7, and
        // the bar width becomes 7 times lifeBarRatio.
        ThisEnemyHealth -= WillyPlayerScript.WeaponDamage;

        // Once the bar width has reached zero it stays clamped at zero rather than being
        // recomputed.
        if (lifeBar.localScale.x > 0) {
            Vector3 localScale = lifeBar.localScale;
            localScale.x = ThisEnemyHealth * lifeBarRatio;
            lifeBar.localScale = localScale;
        }
        else {
            Vector3 localScale = lifeBar.localScale;
            localScale.x = 0;
            lifeBar.localScale = localScale;
        }
        // Death at health below 1 records this index and the instance count so the
        // highest-numbered spider takes over the freed index in Update.
        if (ThisEnemyHealth < 1) {
            Vector3 localScale = lifeBar.localScale;
            localScale.x = 0;
            lifeBar.localScale = localScale;
            StaticVariables.EnemyIndexCorrectn = StaticVariables.EnemyNo_Instatntiate;
            StaticVariables.EnemyDeadIndex = localIndex;
            PublicScript.WillyCAnHitEnemy = false;
            SpecialMove = false;
            EnemyAnimator.SetInteger("die_id", 1);
            EnemyAnimator.SetTrigger("die_trigger");

            // Disabling the component stops Update, so the dead spider no longer chases or claims
            // focus.
            enabled = false;

            effects = gameObject.GetComponent("effect_setting") as effect_setting;
            effects.die_effect("spider");

            StaticVariables.EnemyAtFocus = null;
        }

        // The hit effect plays on every damage event, including the fatal one.
        effects = gameObject.GetComponent("effect_setting") as effect_setting;
        effects.hit_effect("spider");

        attackId = 0;
    }

    public virtual void EnemyReactionEndEvent() {
    }

    public virtual void EnemyBlockStartEvent() {
        StaticVariables.EnemyReactionPlayed = false;

        EnemyAnimator.SetInteger("block_id", 0);
        attackId = 0;
    }

    public virtual void EnemyBlockEndEvent() {
    }

    public virtual IEnumerator WebAttackSpiderDelay() {
        // The integer overload gives a wait of 4 or 5 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(4, 6));
        SpiderWalk = false;
    }

    public virtual void SpiderWebAttack() {
        // Spawns the web at the SpiderKomb point and fires it horizontally toward the player at 20
        // units per second.
        GameObject web = UnityEngine.Object.Instantiate(SpiderWeb, SpiderKomb.transform.position, Quaternion.identity) as GameObject;
        Vector3 toPlayer = playerObject.transform.position - SpiderKomb.transform.position;
        // Dropping the vertical part keeps the web flat; if the player is directly above, the
        // normalised vector is zero and the web does not move.
        toPlayer.y = 0;
        web.GetComponent<Rigidbody>().velocity = Vector3.Normalize(toPlayer) * 20;
        // With a 0.2 second lifetime the web travels at most 4 units.
        UnityEngine.Object.Destroy(web, 0.2f);
    }

    /// <summary>
    /// Colours the bar by health fraction against enemyHelthConst: with 10 maximum, 3 is red, 4 to
    /// 6 are yellow, and 7 or more is green, since both comparisons are strict.
    /// </summary>
    public virtual void lifeBarHandle() {
        if (ThisEnemyHealth < (enemyHelthConst * 0.4f)) {
            lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.red;
        }
        else if (ThisEnemyHealth < (enemyHelthConst * 0.7f)) {
            lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.yellow;
        }
        else {
            lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.green;
        }
    }

    public virtual void Main() {
    }
}
