/*
 * Runs one melee enemy: it chases the player inside maxDistance, competes with other enemies for
 * focus, attacks when its index matches the shared lock, and takes damage through animation
 * events. Each instance takes a 1-based index from the global enemy counter in Awake and caches
 * the player and its own components in Start. Every frame, Update checks line of sight and the
 * angle from the player's facing to decide whether this enemy is the focused target. It writes the
 * winner into StaticVariables.EnemyObject and EnemyAtFocus. Animation events then reset animator
 * parameters, trigger the player's reaction or block, subtract weapon damage and start death.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class GoblinAI : MonoBehaviour
{
	private GameObject playerObject;

	private Animator EnemyAnimator;

	private Animator Willy_Animator;

	public float maxDistance;

	public float EnemyHitDistance;

	public float maxDistanceSquared;

	public bool WillyBackAttack;

	public NavMeshAgent agent;

	private int attackId;

	public PublicEnemyAI PublicScript;

	public PublicEnemyAI ForAngleCheck;

	/// <summary>
	/// Starting health; Start copies it into enemyHelthConst, which lifeBarHandle treats as 100%.
	/// </summary>
	public int ThisEnemyHealth;

	private bool dieAnimOn;

	public GameObject RayStartObject;

	public PlayerDetection WillyPlayerScript;

	/// <summary>
	/// 1-based spawn order from the global counter. It decides whether this enemy may attack by
	/// matching StaticVariables.EnemyLock, and it is renumbered when another enemy dies.
	/// </summary>
	public int localIndex;

	public int prevIndex;

	public bool SpecialMove;

	public SpawnerAI WillySpawnerScript;

	public Shader outline_difuse;

	public Shader difuse;

	public effect_setting effects;

	/// <summary>
	/// Set on death; stops all further Update logic.
	/// </summary>
	public bool diebool;

	public Transform lifeBar;

	/// <summary>
	/// Factor from health to bar width: the bar's x scale becomes health times this value.
	/// </summary>
	public float lifeBarRatio;

	public int enemyHelthConst;

	public GoblinAI()
	{
		maxDistance = 5f;
		EnemyHitDistance = 0.55f;
		ThisEnemyHealth = 10;
	}

	public virtual void Awake()
	{
		// Increments first, so the first enemy gets index 1.
		StaticVariables.EnemyNo_Instatntiate++;
		localIndex = StaticVariables.EnemyNo_Instatntiate;
	}

	public virtual void Start()
	{
		lifeBar = transform.FindChild("LifeBar");
		// Runs before enemyHelthConst is copied on the next line, so this first colour check
		// compares against that field's earlier value.
		lifeBarHandle();
		enemyHelthConst = ThisEnemyHealth;
		outline_difuse = Shader.Find("Outlined/Diffuse");
		difuse = Shader.Find("Legacy Shaders/Diffuse");
		playerObject = GameObject.Find("Willy_IN_Tpose");
		WillySpawnerScript = playerObject.GetComponent<SpawnerAI>();
		RayStartObject = transform.Find("RayStartPoint").gameObject;
		PublicScript = GetComponent<PublicEnemyAI>();
		EnemyAnimator = GetComponent<Animator>();
		Willy_Animator = playerObject.GetComponent<Animator>();
		WillyPlayerScript = playerObject.GetComponent<PlayerDetection>();
		agent = GetComponent<NavMeshAgent>();
		WillyPlayerScript = playerObject.GetComponent<PlayerDetection>();
		ForAngleCheck = PublicScript;
		// A newly started enemy becomes the current enemy at once, which also places
		// GameController drops and pickups at it.
		StaticVariables.EnemyObject = transform;
		StaticVariables.EnemyReactionActive = true;
	}

	public virtual void Update()
	{
		if (!diebool && !StaticVariables.willyDead)
		{
			// Renumbering after a death: the enemy whose index equals the spawn count takes the
			// dead enemy's index. For example, with enemies 1, 2 and 3, if enemy 2 dies, enemy 3
			// becomes 2 and the flag is cleared.
			if (StaticVariables.EnemyIndexCorrectn == localIndex)
			{
				localIndex = StaticVariables.EnemyDeadIndex;
				StaticVariables.EnemyIndexCorrectn = 0;
			}
			// Squared distances avoid a square root: maxDistance 5 gives 25, so a player 4 units
			// away (16) is in range.
			float squaredMaxDistance = maxDistance * maxDistance;
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			Vector3 toPlayer = playerObject.transform.localPosition - transform.localPosition;
			bool inRange = toPlayer.sqrMagnitude < squaredMaxDistance;
			// Shared flag written by every enemy each frame, so it holds the result of whichever
			// enemy updated last.
			StaticVariables.EnemyInRange = inRange;
			if (inRange)
			{
				agent.SetDestination(playerObject.transform.position);
				transform.LookAt(agent.steeringTarget);
				EnemyAnimator.SetBool("move", value: true);
				RaycastHit hitInfo = default(RaycastHit);
				Vector3 rayStart = RayStartObject.transform.position;
				// Aims 0.3 units above the player's pivot; only a line whose first hit is the
				// player counts as sight.
				Vector3 playerPos = playerObject.transform.position + new Vector3(0f, 0.3f, 0f);
				if (Physics.Linecast(rayStart, playerPos, out hitInfo))
				{
					if (hitInfo.collider.name == playerObject.name)
					{
						// specialMovePossibility marks a band between 3 and 3.7 metres where a
						// special move is allowed, separate from normal hit range.
						bool specialMovePossibility = hitInfo.distance < 3.7f;
						if (specialMovePossibility)
						{
							specialMovePossibility = hitInfo.distance > 3f;
						}
						// This enemy is a focus candidate when it is within the player's hit
						// distance or inside the special move band.
						if (hitInfo.distance < StaticVariables.WillyHitDistance || specialMovePossibility)
						{
							Vector3 fromPlayer = transform.position - playerObject.transform.localPosition;
							Vector3 playerForward = playerObject.transform.forward;
							// Angle between the player's facing and the direction to this enemy: 0
							// means straight ahead, 180 directly behind.
							float angle = Vector3.Angle(fromPlayer, playerForward);
							PublicScript.WillyangleDot = angle;
							bool focusThisEnemy;
							// At or beyond attackAngle this enemy cannot take focus; otherwise it
							// compares against the current enemy's stored angle.
							if (!(PublicScript.WillyangleDot >= StaticVariables.attackAngle))
							{
								if (StaticVariables.EnemyObject != null)
								{
									ForAngleCheck = StaticVariables.EnemyObject.GetComponent<PublicEnemyAI>();
									// If the current enemy has no PublicEnemyAI, this goblin
									// claims the slot and compares with its own angle.
									if (ForAngleCheck == null)
									{
										StaticVariables.EnemyObject = transform;
										ForAngleCheck = PublicScript;
									}
								}
								// Focus goes to the smaller angle, and a tie keeps it with this
								// enemy. For example, 20 against the current enemy's 35 takes
								// focus, while 40 does not.
								focusThisEnemy = !(ForAngleCheck.WillyangleDot < PublicScript.WillyangleDot);
							}
							else
							{
								focusThisEnemy = false;
							}
							if (focusThisEnemy)
							{
								if (StaticVariables.EnemyObject != transform)
								{
									StaticVariables.EnemyObject = transform;
									StaticVariables.EnemyReactionActive = true;
								}
								// Material slot 1 gets the outline shader while focused and plain
								// diffuse otherwise, so the first child's renderer needs at least
								// two materials.
								transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[1].shader = outline_difuse;
								lifeBar.gameObject.SetActive(true);
								lifeBarHandle();
								StaticVariables.EnemyAtFocus = transform;
								if (specialMovePossibility)
								{
									SpecialMove = true;
								}
								else
								{
									SpecialMove = false;
								}
								PublicScript.WillyCAnHitEnemy = true;
							}
							else
							{
								PublicScript.WillyCAnHitEnemy = false;
								SpecialMove = false;
								transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[1].shader = difuse;
								lifeBar.gameObject.SetActive(false);
								if (StaticVariables.EnemyAtFocus == transform)
									StaticVariables.EnemyAtFocus = null;
							}
						}
						else
						{
							SpecialMove = false;
							PublicScript.WillyCAnHitEnemy = false;
							transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[1].shader = difuse;
							lifeBar.gameObject.SetActive(false);
						}
						// Attack zone: the line-of-sight hit must be closer than EnemyHitDistance,
						// which defaults to 0.55.
						if (!(hitInfo.distance >= EnemyHitDistance))
						{
							EnemyAnimator.SetBool("move", value: false);
							// The dot product is not normalised, so the 0.25 front threshold also
							// depends on distance; at 0.5 units the player must be within about 60
							// degrees of this enemy's forward.
							float checkEnemyFront = Vector3.Dot(toPlayer, forward);
							// Above 150 degrees this enemy is behind the player, which allows an
							// attack from behind and forces reaction 5 in WillyReactionEvent.
							WillyBackAttack = PublicScript.WillyangleDot > 150;
							bool inFront = checkEnemyFront > 0.25f;
							if (inFront || WillyBackAttack)
							{
								// Only the enemy whose index matches EnemyLock attacks; the others
								// wait with attack_id 0. A lone enemy resets its own index to 1.
								if (localIndex != StaticVariables.EnemyLock)
								{
									if (StaticVariables.EnemyNo_Instatntiate == 1)
									{
										localIndex = 1;
									}
									EnemyAnimator.SetBool("move", value: false);
									EnemyAnimator.SetInteger("attack_id", 0);
								}
								else
								{
									// Starts an attack only from idle, with no reaction pending,
									// the player not about to attack, and this enemy not already
									// attacking, reacting or blocking.
									if (!StaticVariables.EnemyReactionPlayed && !Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("WillyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyReactions") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyBlocks") && EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle"))
									{
										// Integer range 1 to 4 picks one of four attack
										// animations.
										attackId = Random.Range(1, 5);
										StaticVariables.LockAttackingEnemy = true;
										EnemyAnimator.SetInteger("attack_id", attackId);
										EnemyAnimator.SetTrigger("attack_trigger");
									}
								}
							}
						}
					}
					else
					{
						// A line of sight that ends on the dead player's body removes this enemy.
						if (hitInfo.collider.name == "DeadWilly")
						{
							EnemyAnimator.SetBool("move", value: false);
							UnityEngine.Object.Destroy(gameObject);
						}
						else
						{
							EnemyAnimator.SetBool("move", value: true);
							PublicScript.WillyCAnHitEnemy = false;
							StaticVariables.WillyBackAngle = false;
						}
					}
				}
			}
			else
			{
				EnemyAnimator.SetBool("move", value: false);
				PublicScript.WillyCAnHitEnemy = false;
				StaticVariables.WillyBackAngle = false;
			}
		}
	}

	public virtual void EnemyAttackStartEvent()
	{
		// Clears the reaction, block and attack ids as the attack begins so they do not stay set
		// after it.
		EnemyAnimator.SetInteger("reaction_id", 0);
		EnemyAnimator.SetInteger("block_id", 0);
		EnemyAnimator.SetInteger("attack_id", 0);
	}

	public virtual void EnemyAttackEndEvent()
	{
		// Releases the shared attack lock and picks one of four follow-up animations (1 to 4);
		// EnemyReadyFightStartEvent clears that choice again.
		int afterAttack = Random.Range(1, 5);
		StaticVariables.LockAttackingEnemy = false;
		EnemyAnimator.SetInteger("afterAttack", afterAttack);
	}

	public virtual void EnemyReadyFightStartEvent()
	{
		EnemyAnimator.SetInteger("afterAttack", 0);
	}

	public virtual void EnemyReadyFightEndEvent()
	{
		attackId = 0;
	}

	public virtual void WillyReactionEvent(int reactionId)
	{
		EnemyAnimator.SetInteger("reaction_id", 0);
		EnemyAnimator.SetInteger("block_id", 0);
		EnemyAnimator.SetInteger("attack_id", 0);
		// A back attack always plays the player's reaction 5 and skips the block chance.
		if (WillyBackAttack)
		{
			Willy_Animator.SetTrigger("ReactionTrigger");
			Willy_Animator.SetInteger("Reaction", 5);
		}
		else
		{
			// Range(0, 2) yields 0 or 1, an even chance of the player reacting or blocking with
			// the same id. The other parameter is set to 0 so only one applies.
			int reactionOrBlock = Random.Range(0, 2);
			if (reactionOrBlock == 0)
			{
				Willy_Animator.SetTrigger("ReactionTrigger");
				Willy_Animator.SetInteger("Reaction", reactionId);
				Willy_Animator.SetInteger("Block", 0);
			}
			else
			{
				if (reactionOrBlock == 1)
				{
					Willy_Animator.SetTrigger("BlockTrigger");
					Willy_Animator.SetInteger("Block", reactionId);
					Willy_Animator.SetInteger("Reaction", 0);
				}
			}
		}
	}

	public virtual void EnemyReactionStartEvent()
	{
		StaticVariables.EnemyReactionPlayed = false;
		EnemyAnimator.SetInteger("reaction_id", 0);
		// Damage comes from the player's current weapon. For example, health 10, damage 3 and
		// lifeBarRatio 0.1 leave 7 health and a bar width of 0.7.
		ThisEnemyHealth -= WillyPlayerScript.WeaponDamage;
		// Once the bar is at 0 or below, it is held at 0 rather than rescaled.
		if (!(lifeBar.localScale.x <= 0))
		{
			Vector3 localScale = lifeBar.localScale;
			localScale.x = ThisEnemyHealth * lifeBarRatio;
			lifeBar.localScale = localScale;
		}
		else
		{
			Vector3 localScale = lifeBar.localScale;
			localScale.x = 0;
			lifeBar.localScale = localScale;
		}
		lifeBarHandle();
		// Death at health below 1: zeroes the bar, stops Update through diebool and publishes the
		// renumbering data that other enemies read in Update.
		if (ThisEnemyHealth < 1)
		{
			Vector3 localScale = lifeBar.localScale;
			localScale.x = 0;
			lifeBar.localScale = localScale;
			diebool = true;
			StaticVariables.EnemyIndexCorrectn = StaticVariables.EnemyNo_Instatntiate;
			StaticVariables.EnemyDeadIndex = localIndex;
			PublicScript.WillyCAnHitEnemy = false;
			SpecialMove = false;
			effects = (effect_setting)gameObject.GetComponent("effect_setting");
			effects.die_effect("goblin");
			EnemyAnimator.SetInteger("die_id", 1);
			EnemyAnimator.SetTrigger("die_trigger");
		}
		effects = (effect_setting)gameObject.GetComponent("effect_setting");
		effects.hit_effect("goblin");
		// Every hit clears the global focus, and Update picks a focus again on a later frame.
		StaticVariables.EnemyAtFocus = null;
		attackId = 0;
	}

	public virtual void EnemyReactionEndEvent()
	{
	}

	public virtual void EnemyBlockStartEvent()
	{
		StaticVariables.EnemyReactionPlayed = false;
		EnemyAnimator.SetInteger("block_id", 0);
		attackId = 0;
	}

	public virtual void SpecialEffectWilly()
	{
		// Special move: turns off the player's mouse rotation, plays player attack 10 and turns
		// the player toward the current enemy.
		SpecialMove = false;
		playerObject.GetComponent<mouseRotation>().enabled = false;
		Willy_Animator.SetInteger("Attack", 10);
		Willy_Animator.SetTrigger("AttackTrigger");
		playerObject.transform.LookAt(StaticVariables.EnemyObject);
	}

	public virtual void EnemyBlockEndEvent()
	{
	}

	public virtual void lifeBarHandle()
	{
		// Bar colour thresholds: below 40% of starting health is red, below 70% yellow, otherwise
		// green. With 10 starting health, 3 is red, 5 yellow and 7 green.
		if (!(ThisEnemyHealth >= enemyHelthConst * 0.4f))
		{
			lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.red;
		}
		else
		{
			if (!(ThisEnemyHealth >= enemyHelthConst * 0.7f))
			{
				lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.yellow;
			}
			else
			{
				lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.green;
			}
		}
	}

	public virtual void Main()
	{
	}
}
