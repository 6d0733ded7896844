/*
 * Runs one enemy: each frame it checks range, steers toward the player with the NavMeshAgent,
 * tests line of sight and the player's aim to decide focus, and starts attacks. The animation
 * events of its clips then call the Event methods, which clear the Animator's ints, make the
 * player react, apply WeaponDamage and start death. Enemies coordinate only through
 * StaticVariables, where EnemyObject is the one the player aims at and EnemyLock the index allowed
 * to attack. Start must run before Update, since it finds the player by the name Willy_IN_Tpose
 * and the RayStartPoint and LifeBar children.
 */
using UnityEngine;

/// <summary>
/// Satan's fight in Hell, after GoblinAI and GrimReaperAI. He counts himself in when GameController
/// first shows him, chases the player, takes the player's focus, attacks only while his index holds
/// StaticVariables.EnemyLock and he is idle, and takes damage through his animation events.
/// </summary>
[System.Serializable]
public class satanAI : MonoBehaviour
{
	public GameObject playerObject;
	private Animator EnemyAnimator;
	private Animator Willy_Animator;
	public float maxDistance = 5f;
	public float EnemyHitDistance = 0.55f;
	public GameObject RayStartObject;
	public bool WillyBackAttack;
	public NavMeshAgent agent;
	public int ThisEnemyHealth = 10;
	public PublicEnemyAI PublicScript;
	public PublicEnemyAI ForAngleCheck;
	public PlayerDetection WillyPlayerScript;
	public int localIndex;
	public Shader outline_difuse;
	public Shader difuse;
	public Transform lifeBar;
	public float lifeBarRatio;
	public int enemyHelthConst;

	public virtual void Awake()
	{
		StaticVariables.EnemyNo_Instatntiate++;
		// The index is the count after this enemy is added, so the first enemy gets 1 and the
		// second 2.
		localIndex = StaticVariables.EnemyNo_Instatntiate;
	}

	public virtual void Start()
	{
		lifeBar = transform.FindChild("LifeBar");
		// Starting health must be recorded before lifeBarHandle, whose colour thresholds are
		// fractions of it.
		enemyHelthConst = ThisEnemyHealth;
		lifeBarHandle();
		outline_difuse = Shader.Find("Outlined/Diffuse");
		difuse = Shader.Find("Legacy Shaders/Diffuse");
		playerObject = GameObject.Find("Willy_IN_Tpose");
		RayStartObject = transform.Find("RayStartPoint").gameObject;
		PublicScript = GetComponent<PublicEnemyAI>();
		WillyPlayerScript = playerObject.GetComponent<PlayerDetection>();
		EnemyAnimator = GetComponent<Animator>();
		Willy_Animator = playerObject.GetComponent<Animator>();
		agent = GetComponent<NavMeshAgent>();
		ForAngleCheck = PublicScript;
		StaticVariables.EnemyObject = transform;
		StaticVariables.EnemyReactionActive = true;
	}

	public virtual void Update()
	{
		if (StaticVariables.willyDead)
			return;
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Vector3 toPlayer = playerObject.transform.localPosition - transform.localPosition;
		// Squared lengths are compared, so a maxDistance of 5 means a squared distance under 25.
		StaticVariables.EnemyInRange = toPlayer.sqrMagnitude < maxDistance * maxDistance;
		if (!StaticVariables.EnemyInRange)
		{
			EnemyAnimator.SetBool("move", false);
			PublicScript.WillyCAnHitEnemy = false;
			return;
		}
		agent.SetDestination(playerObject.transform.position);
		transform.LookAt(agent.steeringTarget);
		EnemyAnimator.SetBool("move", true);
		RaycastHit hit;
		// The player is in sight only if the line from RayStartPoint to 0.3 above the player's
		// position first hits a collider named like the player.
		if (!Physics.Linecast(RayStartObject.transform.position, playerObject.transform.position + new Vector3(0, 0.3f, 0), out hit) || hit.collider.name != playerObject.name)
		{
			PublicScript.WillyCAnHitEnemy = false;
			return;
		}
		// The player can hit Satan when he is within the hit distance and inside attackAngle of the
		// player's facing, and no other focused enemy lies nearer that facing.
		bool focus = false;
		if (hit.distance < StaticVariables.WillyHitDistance)
		{
			// The angle in degrees between the player's facing and the way to this enemy: 0
			// straight ahead, 180 behind. With attackAngle 30, an enemy 20 degrees off the facing
			// can be focused.
			PublicScript.WillyangleDot = Vector3.Angle(transform.position - playerObject.transform.localPosition, playerObject.transform.forward);
			if (PublicScript.WillyangleDot < StaticVariables.attackAngle)
			{
				if (StaticVariables.EnemyObject != null)
				{
					ForAngleCheck = StaticVariables.EnemyObject.GetComponent<PublicEnemyAI>();
					if (ForAngleCheck == null)
						ForAngleCheck = PublicScript;
				}
				// This enemy wins focus if its angle is no larger than the focused enemy's; ties
				// go to this one, and when it already holds focus it compares with itself and
				// keeps it.
				focus = ForAngleCheck.WillyangleDot >= PublicScript.WillyangleDot;
			}
		}
		if (focus)
		{
			if (StaticVariables.EnemyObject != transform)
			{
				StaticVariables.EnemyObject = transform;
				StaticVariables.EnemyReactionActive = true;
			}
			StaticVariables.EnemyAtFocus = transform;
		}
		// The outline goes on the first material of the first child's renderer.
		transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = focus ? outline_difuse : difuse;
		lifeBar.gameObject.SetActive(focus);
		PublicScript.WillyCAnHitEnemy = focus;
		if (hit.distance >= EnemyHitDistance)
			return;
		EnemyAnimator.SetBool("move", false);
		WillyBackAttack = PublicScript.WillyangleDot > 150;
		// toPlayer is not normalised, so this tests distance along the facing: a player 0.5
		// straight ahead gives 0.5 and passes, one 0.2 ahead does not; only a back attack skips
		// the test.
		if (Vector3.Dot(toPlayer, forward) <= 0.25f && !WillyBackAttack)
			return;
		if (localIndex != StaticVariables.EnemyLock)
		{
			EnemyAnimator.SetInteger("attack_id", 0);
			if (StaticVariables.EnemyNo_Instatntiate == 1)
				localIndex = 1;
		}
		else if (!StaticVariables.EnemyReactionPlayed && !Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("WillyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyReactions") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyBlocks") && EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle"))
		{
			StaticVariables.LockAttackingEnemy = true;
			// Random.Range with ints excludes the maximum, so attack_id is 1 to 4.
			EnemyAnimator.SetInteger("attack_id", Random.Range(1, 5));
			EnemyAnimator.SetTrigger("attack_trigger");
		}
	}

	public virtual void EnemyAttackStartEvent()
	{
		EnemyAnimator.SetInteger("reaction_id", 0);
		EnemyAnimator.SetInteger("block_id", 0);
		EnemyAnimator.SetInteger("attack_id", 0);
	}

	public virtual void EnemyAttackEndEvent()
	{
		StaticVariables.LockAttackingEnemy = false;
		// The int overload gives 1, 2 or 3.
		EnemyAnimator.SetFloat("afterAttack", Random.Range(1, 4));
	}

	public virtual void EnemyReadyFightStartEvent()
	{
	}

	public virtual void EnemyReadyFightEndEvent()
	{
		EnemyAnimator.SetFloat("afterAttack", 0);
	}

	public virtual void WillyReactionEvent(int reactionId)
	{
		EnemyAttackStartEvent();
		StaticVariables.WillyReactionEffects = true;
		Willy_Animator.SetTrigger("ReactionTrigger");
		// A hit from behind always plays reaction 5.
		Willy_Animator.SetInteger("Reaction", WillyBackAttack ? 5 : reactionId);
		Willy_Animator.SetInteger("Block", 0);
	}

	public virtual void EnemyReactionStartEvent()
	{
		EnemyAnimator.SetInteger("reaction_id", 0);
		StaticVariables.EnemyReactionPlayed = false;
		ThisEnemyHealth -= WillyPlayerScript.WeaponDamage;
		Vector3 scale = lifeBar.localScale;
		// Example: starting health 10, ratio 0.1 and damage 3 leave 7, a bar width of 0.7, and
		// lifeBarHandle keeps it green since 7 is not below 7; at 6 it turns yellow and at 3 red.
		scale.x = ThisEnemyHealth > 0 ? ThisEnemyHealth * lifeBarRatio : 0;
		lifeBar.localScale = scale;
		lifeBarHandle();
		if (ThisEnemyHealth < 1)
		{
			PublicScript.WillyCAnHitEnemy = false;
			StaticVariables.EnemyAtFocus = null;
			EnemyAnimator.SetInteger("die_id", 1);
			EnemyAnimator.SetTrigger("die_trigger");
			// Disabling the script stops Update, so a dead enemy no longer moves, takes focus or
			// attacks.
			enabled = false;
		}
	}

	public virtual void EnemyReactionEndEvent()
	{
		EnemyAnimator.SetFloat("afterAttack", Random.Range(2, 4));
	}

	public virtual void EnemyBlockStartEvent()
	{
		StaticVariables.EnemyReactionPlayed = false;
		EnemyAnimator.SetInteger("block_id", 0);
	}

	public virtual void EnemyBlockEndEvent()
	{
	}

	/// <summary>
	/// Below 40% of the starting health the bar is red, below 70% yellow, otherwise green.
	/// </summary>
	public virtual void lifeBarHandle()
	{
		Color barColor = Color.green;
		if (ThisEnemyHealth < enemyHelthConst * 0.4f)
			barColor = Color.red;
		else if (ThisEnemyHealth < enemyHelthConst * 0.7f)
			barColor = Color.yellow;
		lifeBar.GetChild(0).GetComponent<Renderer>().material.color = barColor;
	}
}
