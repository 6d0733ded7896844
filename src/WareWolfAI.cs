/*
 * Drives one werewolf enemy in melee against the hero object found by the name "Willy_IN_Tpose".
 * Each frame, once introOver is set and while the hero is alive and within maxDistance, it chases
 * along the NavMeshAgent and casts a line toward the hero. The hit distance then decides targeting
 * highlight and life bar, attacks, or a screech. StaticVariables coordinates the enemies: a
 * counter hands out localIndex, EnemyObject holds the currently targeted enemy, and EnemyLock
 * picks which index may attack. Animator events zero animator ids, play hero reactions, subtract
 * weapon damage and start the death sequence.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WareWolfAI : MonoBehaviour
{
	public GameObject playerObject;
	private Animator EnemyAnimator;
	private Animator Willy_Animator;
	public float EnemyScreechDist = 5.0f;
	public float clawAndBite = 0.55f;
	public float maxDistance = 5.0f;
	public float maxDistanceSquared;
	public GameObject RayStartObject;
	public bool WillyCAnHitEnemy;
	public bool WillyBackAttack;
	protected Vector3 startPosition;
	public NavMeshAgent agent;
	/// <summary>
	/// Last chosen attack: 1 to 6 for normal attacks, 7 or 8 for the screech, and 0 once an event
	/// resets it.
	/// </summary>
	private int attackId;
	public int ThisEnemyHealth = 10;
	
	private bool dieAnimOn;

	public PublicEnemyAI PublicScript;
	public PlayerDetection WillyPlayerScript;
	public bool WareWolfWalk;
	
	/// <summary>
	/// 1-based creation order; it is compared with StaticVariables.EnemyLock to decide whether this
	/// enemy may attack.
	/// </summary>
	public int localIndex;
	public int prevIndex;
	
	public bool SpecialMove;
	public PublicEnemyAI ForAngleCheck;

	public effect_setting effects;
    public Shader outline_difuse;
	public Shader difuse;

	public  Transform lifeBar;
	/// <summary>
	/// Health-to-scale factor: bar x scale = ThisEnemyHealth * lifeBarRatio, e.g. health 7 with
	/// ratio 0.1 gives 0.7.
	/// </summary>
	public float lifeBarRatio;
	
	/// <summary>
	/// Starting health captured in Start; lifeBarHandle measures its colour thresholds against it.
	/// </summary>
	public int enemyHelthConst;

	public bool introOver = false;
	 
    /// <summary>
    /// The counter is incremented before it is read, so the first enemy to wake gets index 1, the
    /// next 2, and so on.
    /// </summary>
    public virtual void Awake()
    { 
        StaticVariables.EnemyNo_Instatntiate++;
        localIndex = StaticVariables.EnemyNo_Instatntiate;

	}

	public virtual void Start()
	{
		lifeBar = transform.FindChild("LifeBar");
		lifeBarHandle();

		enemyHelthConst = ThisEnemyHealth;

        outline_difuse = Shader.Find("Outlined/Diffuse");
		difuse = Shader.Find("Legacy Shaders/Diffuse");
		
		// The same name is matched against linecast hits in Update to recognise the hero.
		playerObject = GameObject.Find("Willy_IN_Tpose");
        RayStartObject = transform.Find("RayStartPoint").gameObject;

		PublicScript = GetComponent<PublicEnemyAI>();
		WillyPlayerScript =  playerObject.GetComponent<PlayerDetection>();

		EnemyAnimator = GetComponent<Animator>();
		Willy_Animator =  playerObject.GetComponent<Animator>();	

		startPosition = transform.position;
		agent = GetComponent<NavMeshAgent>();

		ForAngleCheck = PublicScript;
        
		// Every enemy claims the shared target in Start, so the last one to start holds it until
		// Update reassigns it.
		StaticVariables.EnemyObject = transform;
        StaticVariables.EnemyReactionActive = true;

	}

	public virtual void Update() 
	{
        // A dying enemy posts the total enemy count in EnemyIndexCorrectn and its own index in
        // EnemyDeadIndex. The enemy whose index equals that count takes over the freed index and
        // clears the request. With enemies 1, 2 and 3, if enemy 2 dies then enemy 3 becomes 2.
        if(introOver && !StaticVariables.willyDead)
        {
            if(StaticVariables.EnemyIndexCorrectn == localIndex)
            {
                localIndex = StaticVariables.EnemyDeadIndex;
                StaticVariables.EnemyIndexCorrectn = 0;
            }
            
        }

		if(introOver && !StaticVariables.willyDead)
		{
		// Squared lengths are compared, which avoids a square root; maxDistance 5 gives 25.
		float distanceSquared = maxDistance * maxDistance;
		Vector3 forward =  transform.TransformDirection(Vector3.forward);
		Vector3 localPlayerPos = playerObject.transform.localPosition - transform.localPosition;

		bool inDistance =  localPlayerPos.sqrMagnitude < distanceSquared;        // check if player is near.

        StaticVariables.EnemyInRange = inDistance;
		if(inDistance)
		{
			agent.SetDestination(playerObject.transform.position); //target
			// Faces the next path corner rather than the hero directly.
			transform.LookAt(agent.steeringTarget);
			EnemyAnimator.SetBool("move", true);

			RaycastHit hit = new RaycastHit();
			// The line runs from the RayStartPoint child to 0.3 above the hero. The first collider
			// hit picks the branch: hero, "DeadWilly", or some other blocker.
			Vector3 enemyBegin = RayStartObject.transform.position;
			Vector3 enemyEnd = playerObject.transform.position + new Vector3(0.0f,0.3f,0.0f);
			 
			if(Physics.Linecast(enemyBegin, enemyEnd, out hit)) 
			{ 
				Debug.DrawLine(enemyBegin, enemyEnd, Color.white);
				
				if(hit.collider.name == "Willy_IN_Tpose")
				{ 
					
					// A band around WillyHitDistance. With 0.55 it is 0.3 < d < 0.7, so the test
					// below passes for any d < 0.7. The band itself only decides SpecialMove.
					bool inAttackRange = hit.distance < (StaticVariables.WillyHitDistance + 0.15f) && hit.distance > (StaticVariables.WillyHitDistance-0.25f);
					
					if(hit.distance < StaticVariables.WillyHitDistance || inAttackRange)
					{
						
						// Angle between the hero-to-enemy offset and the hero's forward; 0 means
						// the enemy is straight ahead of the hero. It is stored on PublicEnemyAI
						// so rivals can read it through ForAngleCheck.
						Vector3 losToWilly = transform.position - playerObject.transform.localPosition;
                    	Vector3 willyForward = playerObject.transform.forward;
						PublicScript.WillyangleDot = Vector3.Angle(losToWilly,willyForward);

						// Becomes the target if inside the attack angle and either no farther from
						// the hero's facing than the cached rival, or no target exists, or no rival
						// is cached while a target does exist.
						if ( (PublicScript.WillyangleDot < StaticVariables.attackAngle ) && ( ((ForAngleCheck != null && ForAngleCheck.WillyangleDot >= PublicScript.WillyangleDot ) || (StaticVariables.EnemyObject == null)) || (ForAngleCheck == null && StaticVariables.EnemyObject != null ) ) )              // angle of attack allowed
						{
							// Caches the current target's PublicEnemyAI as the rival for the next
							// comparison. If that target has no PublicEnemyAI, this enemy takes
							// the target instead.
							if(StaticVariables.EnemyObject != null)
							{
								ForAngleCheck = StaticVariables.EnemyObject.GetComponent<PublicEnemyAI>();	
								if(ForAngleCheck == null)
									StaticVariables.EnemyObject = transform;
							}
							
							// EnemyReactionActive is raised only when the target actually changes
							// hands.
							if(StaticVariables.EnemyObject != transform)
							{
								StaticVariables.EnemyObject = transform;
								StaticVariables.EnemyReactionActive = true;
							}
							// The outline shader on the first child's first material marks the
							// targeted enemy; the else branches put the plain diffuse back.
							transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = outline_difuse;

							lifeBar.gameObject.SetActive(true);
							lifeBarHandle();


							// In the 0.55 example, SpecialMove is true only for 0.3 < d < 0.7 and
							// false when the enemy is closer.
							if(inAttackRange)				
								SpecialMove = true;
							else
								SpecialMove = false;

							PublicScript.WillyCAnHitEnemy = true;
						
						}
						else
						{
							PublicScript.WillyCAnHitEnemy = false;
							SpecialMove = false;
							transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = difuse;
							 lifeBar.gameObject.SetActive(false);
								

						}
					
					}
					else
					{
						SpecialMove = false;
						PublicScript.WillyCAnHitEnemy = false;
						transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = difuse;
						lifeBar.gameObject.SetActive(false);
							
					}

					// Equivalent to d < EnemyScreechDist. With the defaults 5 and 0.55, the inner
					// test selects melee range and the outer else handles the screech range.
					if(!(hit.distance >= EnemyScreechDist))
					{
						
						
						if(!(hit.distance >= clawAndBite))
						{
						
							EnemyAnimator.SetBool("move", false);
							float checkEnemyFront = Vector3.Dot(localPlayerPos, forward);
							
							// A dot product above 0.25 means the hero lies ahead along this
							// enemy's facing.
							bool infront = checkEnemyFront > 0.25f;

							
							// The else belongs to the inner test, so only the enemy whose index
							// equals EnemyLock can attack. Others stop and clear attack_id. A lone
							// enemy resets its index to 1.
							if((infront || WillyBackAttack) )
							if(localIndex != StaticVariables.EnemyLock)
							{
								EnemyAnimator.SetBool("move", false);
								EnemyAnimator.SetInteger("attack_id", 0);
								if(StaticVariables.EnemyNo_Instatntiate == 1)
									localIndex = 1;

							}
							else
							{ 
							// Attacks only from an idle-tagged state that is not tagged attack,
							// reaction or block. No reaction may be pending, and the hero must not
							// be moving into an attack state.
							if(!StaticVariables.EnemyReactionPlayed && !Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("WillyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyReactions") && 
								!EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyBlocks") && EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle")) 
							{ 
								
								StaticVariables.LockAttackingEnemy = true;
								// The integer Random.Range excludes its maximum, giving 1 to 6.
								attackId = Random.Range(1, 7);
								EnemyAnimator.SetInteger("attack_id", attackId); 
								EnemyAnimator.SetTrigger("attack_trigger"); 

							} 

							}

						}
						

					}
					else
					{

						// Yields 1 or 2, rolled every frame, so in this range about half the
						// frames just keep walking.
						int walkOrScreech = Random.Range(1,3);

						if(walkOrScreech == 1)
						EnemyAnimator.SetBool("move", true);
						else
						if(!WareWolfWalk)
						{
							float checkEnemyFront = Vector3.Dot(localPlayerPos, forward);
							
							bool infront = checkEnemyFront > 0.25f;

							
							if((infront || WillyBackAttack) )
							{
							if(localIndex != StaticVariables.EnemyLock)
							{
								EnemyAnimator.SetBool("move", false);
								EnemyAnimator.SetInteger("attack_id", 0);
								if(StaticVariables.EnemyNo_Instatntiate == 1)
									localIndex = 1;
								
							}
							else
							{ 
							if(!StaticVariables.EnemyReactionPlayed && !Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("WillyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyReactions") && 
								!EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyBlocks") && EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle"))
							{
								StaticVariables.LockAttackingEnemy = true;
								
								// WareWolfWalk blocks further screeches until WolfScreechDelay
								// clears it.
								WareWolfWalk = true;
								StartCoroutine(WolfScreechDelay());
								
								// Yields 7 or 8, the screech attack ids.
								attackId = Random.Range(7, 9);

								effects = (effect_setting)gameObject.GetComponent("effect_setting");
				                effects.enable_warewolf_screatch();
								
								EnemyAnimator.SetInteger("attack_id", attackId);
								EnemyAnimator.SetTrigger("attack_trigger");

							} 
							
							}
							}
						}
						
					}

				}
				else if(hit.collider.name == "DeadWilly")
				{
					
					EnemyAnimator.SetBool("move", false);
					// The hero's dead collider is in line of sight, so this enemy removes itself.
					Destroy(gameObject);
					

				}
				else
				{
					
					// Something else blocks the line: keep walking and mark this enemy as not
					// hittable.
					EnemyAnimator.SetBool("move", true);
					PublicScript.WillyCAnHitEnemy = false;
					StaticVariables.WillyBackAngle = false;
					
				}

			}

		}
		else
		{
			// The hero is out of range, so idle in place and not hittable.
			EnemyAnimator.SetBool("move", false);
			PublicScript.WillyCAnHitEnemy = false;
			StaticVariables.WillyBackAngle = false;

			
		} 
		}
		
	}

	public virtual void LateUpdate() 
	{
		
	}

	/// <summary>
	/// Called at the start of an attack clip; zeroes the reaction, block and attack ids set
	/// earlier.
	/// </summary>
	public virtual void EnemyAttackStartEvent() {
     EnemyAnimator.SetInteger("reaction_id", 0);
     EnemyAnimator.SetInteger("block_id", 0);
     EnemyAnimator.SetInteger("attack_id", 0); 
	}
   
	public virtual void EnemyAttackEndEvent() {
     // Releases the LockAttackingEnemy flag raised when the attack started. afterAttack receives
     // an integer from 1 to 4, stored as a float.
     StaticVariables.LockAttackingEnemy =  false;
     float rand = Random.Range(1, 5);
     EnemyAnimator.SetFloat("afterAttack", rand);
    
    }
   
	public virtual void EnemyReadyFightStartEvent() {

    }
   
	public virtual void EnemyReadyFightEndEvent() {
      attackId = 0;
      EnemyAnimator.SetFloat("afterAttack", 0f);

    }
   
	/// <summary>
	/// Called during an attack. A back attack forces hero reaction 5 and raises the
	/// reaction-effects flag; otherwise the hero plays reactionId with Block cleared.
	/// </summary>
	public virtual void WillyReactionEvent(int reactionId) {
     EnemyAnimator.SetInteger("reaction_id", 0);
     EnemyAnimator.SetInteger("block_id", 0);
     EnemyAnimator.SetInteger("attack_id", 0); 

    if(WillyBackAttack)
		{
			StaticVariables.WillyReactionEffects =true;
			Willy_Animator.SetTrigger("ReactionTrigger");
			Willy_Animator.SetInteger("Reaction", 5);

		}
		else
		{
		Willy_Animator.SetTrigger("ReactionTrigger");
		Willy_Animator.SetInteger("Reaction",reactionId);
		Willy_Animator.SetInteger("Block",0);

		}

    }

	public virtual void EnemyReactionStartEvent() {

     StaticVariables.EnemyReactionPlayed = false;
     EnemyAnimator.SetInteger("reaction_id", 0);

      
		// Example: health 10, ratio 0.1, damage 3 gives health 7 and scale 0.7. Once the bar's x
		// reaches 0 it stays at 0.
		ThisEnemyHealth = ThisEnemyHealth - WillyPlayerScript.WeaponDamage ;
		
		if(lifeBar.localScale.x > 0)
		{
		float ratiosize =  ThisEnemyHealth * lifeBarRatio   ;
		Vector3 tempScale = lifeBar.localScale;
		tempScale.x = ratiosize;
		lifeBar.localScale = tempScale; 
		}
		else
		{
		int ratiosize =  0;
		Vector3 tempScale = lifeBar.localScale;
		tempScale.x = ratiosize;
		lifeBar.localScale = tempScale; 
		}

		lifeBarHandle();

		// Death publishes the index data used by Update and triggers die_id 1. It disables this
		// component, so Update stops, and sets timeScale to 0.1. The hit effect below still plays
		// after the die effect.
		if(ThisEnemyHealth < 1)
		{
		int ratiosize =  0;
		Vector3 tempScale = lifeBar.localScale;
		tempScale.x = ratiosize;
		lifeBar.localScale = tempScale;

        StaticVariables.EnemyIndexCorrectn = StaticVariables.EnemyNo_Instatntiate;
        StaticVariables.EnemyDeadIndex =  localIndex;
		PublicScript.WillyCAnHitEnemy = false;
		SpecialMove = false;

        EnemyAnimator.SetInteger("die_id", 1);
		EnemyAnimator.SetTrigger("die_trigger");
		enabled=false;
        
        Time.timeScale = 0.1f;
        
		effects = (effect_setting)gameObject.GetComponent("effect_setting");
        effects.die_effect("warevolf");
        StaticVariables.EnemyAtFocus = null;
	    }

        effects = (effect_setting)gameObject.GetComponent("effect_setting");
        effects.hit_effect("warevolf");

     attackId = 0;
 
    }
   
	public virtual void EnemyReactionEndEvent() {
	// Integer range, giving 3 or 4.
	float rand = Random.Range(3, 5);
	EnemyAnimator.SetFloat("afterAttack", rand);
    
    }
   
	public virtual void EnemyBlockStartEvent() {

     StaticVariables.EnemyReactionPlayed = false;
     EnemyAnimator.SetInteger("block_id", 0);
		 attackId = 0;

    }
   
	public virtual void EnemyBlockEndEvent() {
    }

    
	public virtual IEnumerator WolfScreechDelay() {
        // Integer range gives 30 to 39 seconds. WaitForSeconds uses scaled time, so a lowered
        // timeScale lengthens the wait.
        yield return new WaitForSeconds(Random.Range(30, 40));
        WareWolfWalk = false;
	}

    public virtual void lifeBarHandle()
    {

    // With a starting health of 10, health 3 is red (below 4), 5 is yellow (below 7), and 7 is
    // green.
    if(ThisEnemyHealth < enemyHelthConst * 0.4f)
		lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.red;
	else if(ThisEnemyHealth < enemyHelthConst * 0.7f)
        lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.yellow;
	else
        lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.green;
    }
	/// <summary>
	/// Opens the gate that every branch of Update checks.
	/// </summary>
	public virtual void IntroOver()   => introOver = true;
	public virtual void Main() {}
}
