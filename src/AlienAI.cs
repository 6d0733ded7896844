/*
 * Drives one enemy against the player object found in Start. Each frame, while
 * StaticVariables.willyDead is false, it chases the player with the NavMeshAgent when in range and
 * uses a linecast to confirm the player is the first thing hit. Enemies compete for focus through
 * the shared StaticVariables.EnemyObject and EnemyAtFocus by comparing the WillyangleDot values
 * stored on their PublicEnemyAI. Only the enemy whose localIndex equals StaticVariables.EnemyLock
 * starts attacks. Animation event methods reset animator ints, drive the player's reactions, apply
 * weapon damage and trigger death.
 */
using UnityEngine;

[System.Serializable] 
public class AlienAI : MonoBehaviour
{

	//Enemy Way Points
	public GameObject[] waypoints;
	public int waypoinID;

	public GameObject playerObject;

	private Animator EnemyAnimator;
	private Animator Willy_Animator;

	//For Special Effect
	public bool SpecialMove;
	/// <summary>
	/// Hit distance below which the enemy stops moving and tries to attack.
	/// </summary>
	public float EnemyFireDistance = 0.55f;
	/// <summary>
	/// Below this distance the attack uses attack_id 1; between this and EnemyFireDistance it uses
	/// attack_id 2.
	/// </summary>
	public float EnemyHoldFireDist;

	 //Enemy Attack Distance
	public float maxDistance =5f;
	public float maxDistanceSquared;
	public GameObject RayStartObject;
	public bool WillyCAnHitEnemy;
	/// <summary>
	/// Set in Update when the enemy stands behind the player (angle over 150); WillyReactionEvent
	/// reads it to force reaction 5.
	/// </summary>
	public bool WillyBackAttack;

	protected Vector3 startPosition;

	public NavMeshAgent agent;

	private int attackId;

	/// <summary>
	/// Reduced by the player's WeaponDamage in EnemyReactionStartEvent; below 1 the enemy dies.
	/// </summary>
	public int ThisEnemyHealth = 10;
	private bool dieAnimOn;

	public PublicEnemyAI PublicScript;
	public PlayerDetection WillyPlayerScript;

	/// <summary>
	/// 1-based order in which this enemy ran Awake. Update compares it with EnemyLock to decide who
	/// attacks, and it is reassigned when another enemy dies.
	/// </summary>
	public int localIndex;
	[HideInInspector]
	public int prevIndex;
	/// <summary>
	/// PublicEnemyAI of the enemy currently held in StaticVariables.EnemyObject, whose angle this
	/// enemy must beat to take focus.
	/// </summary>
	public PublicEnemyAI ForAngleCheck;

	public GameObject alienWeaponEffect;

	public Shader outline_difuse;
	public Shader difuse;
	public Transform lifeBar;
	/// <summary>
	/// Life bar x-scale per point of health.
	/// </summary>
	public float lifeBarRatio;
	/// <summary>
	/// Starting health, used as 100% by lifeBarHandle's color thresholds.
	/// </summary>
	public int enemyHelthConst;

	void  Awake ()
	{
		// The shared counter gives each enemy a distinct index in Awake order, so the third enemy
		// to wake gets 3.
		StaticVariables.EnemyNo_Instatntiate = StaticVariables.EnemyNo_Instatntiate+1;
		localIndex=StaticVariables.EnemyNo_Instatntiate;

	}

	void  Start ()
	{
		lifeBar = transform.FindChild("LifeBar");
		lifeBarHandle();
		// Recorded after the first lifeBarHandle call; later calls measure health as fractions of
		// this value.
		enemyHelthConst = ThisEnemyHealth;

		// The two shaders are swapped on the first child's renderer to show which enemy has focus.
		outline_difuse = Shader.Find("Outlined/Diffuse");
		difuse = Shader.Find("Legacy Shaders/Diffuse");

		// Kept hidden until an attack starts; the attack end events hide it again.
		alienWeaponEffect = GameObject.Find("alien_weapon_point");
		if(alienWeaponEffect!=null)
			alienWeaponEffect.SetActive(false);

		// The lines below dereference this object, so a player with this exact name must exist
		// when Start runs.
		playerObject = GameObject.Find("Willy_IN_Tpose");

		RayStartObject = transform.Find("RayStartPoint").gameObject;

		PublicScript = GetComponent<PublicEnemyAI>();
		WillyPlayerScript = playerObject.GetComponent<PlayerDetection>();

		EnemyAnimator = GetComponent<Animator>();
		Willy_Animator = playerObject.GetComponent<Animator>();

		startPosition = transform.position;

		//Nivigation
		agent = GetComponent<NavMeshAgent>();

		ForAngleCheck = PublicScript;

		// Each enemy's Start claims the shared focus slot, so with several enemies the last one to
		// start holds it.
		StaticVariables.EnemyObject = transform;
		StaticVariables.EnemyReactionActive = true;

	}

	void  Update ()
	{
		//for Dead
		if(StaticVariables.willyDead==false)
		{

			// On a death, EnemyIndexCorrectn holds the instantiation count and EnemyDeadIndex
			// holds the dead enemy's index. Example: enemy 2 of 3 dies, so enemy 3 becomes 2 and
			// the marker resets to 0.
			if(StaticVariables.EnemyIndexCorrectn==localIndex)
			{
				localIndex = StaticVariables.EnemyDeadIndex;
				StaticVariables.EnemyIndexCorrectn = 0;
			}
			
			// Compares squared lengths to avoid a square root. With maxDistance 5 the limit is 25,
			// so a player 4 units away (16) is in range.
			float Distance = maxDistance*maxDistance;
			Vector3 forward =  (transform.TransformDirection(Vector3.forward));
			
			Vector3 dir = (playerObject.transform.localPosition - transform.localPosition);
			
			bool inRange = dir.sqrMagnitude < Distance;
			// Every enemy writes this shared flag each frame, so it reflects whichever enemy
			// updated last.
			StaticVariables.EnemyInRange = inRange;
			if(inRange)
			{
				agent.SetDestination(playerObject.transform.position);
				// Faces the next corner of the nav path rather than the player directly.
				transform.LookAt(agent.steeringTarget);
				
				EnemyAnimator.SetBool("move",true);
				
				RaycastHit hit = new RaycastHit();
				
				Vector3 rayCastStart = RayStartObject.transform.position;
				Vector3 hitPlayer =playerObject.transform.position + new Vector3(0,0.3f,0);
				
				
				// Linecast reports the first collider on the line, so a wall in front of the
				// player sends control to the last else branch instead of the attack logic.
				if(Physics.Linecast(rayCastStart, hitPlayer, out hit))
				{
					
					Debug.DrawLine(rayCastStart, hitPlayer, Color.white);
					
					if(hit.collider.name== "Willy_IN_Tpose")
					{
						
						
						//For Special Move Fire
						bool HitConditions = (hit.distance < 3.7f && hit.distance>3);
						
						if(hit.distance < StaticVariables.WillyHitDistance || HitConditions)
						{
							
							Vector3 telta= transform.position -  playerObject.transform.localPosition;
							
							Vector3 forwardWilly = playerObject.transform.forward;
							
							// Vector3.Angle gives 0 to 180 degrees: 0 when this enemy lies
							// straight ahead of the player, 180 when it lies directly behind.
							float WillyangleDot  = Vector3.Angle(telta,forwardWilly);	
							
							PublicScript.WillyangleDot = WillyangleDot;
							
							bool focusThisEnemy = false;
							if(PublicScript.WillyangleDot < StaticVariables.attackAngle)
							{
								// If the shared focused enemy no longer has a PublicEnemyAI, focus
								// falls back to this enemy, which then compares with its own angle.
								if(StaticVariables.EnemyObject!=null)
								{
									ForAngleCheck = StaticVariables.EnemyObject.GetComponent<PublicEnemyAI>();
									
									if(ForAngleCheck==null)
									{
										StaticVariables.EnemyObject = transform;
										ForAngleCheck = PublicScript;
									}
								}
								
								// A smaller angle wins. If the focused enemy is at 40 degrees and
								// this one at 20, this one takes focus. A tie also takes focus, so
								// an enemy compared with itself keeps it.
								focusThisEnemy = ForAngleCheck.WillyangleDot >= PublicScript.WillyangleDot;
							}
							if(focusThisEnemy)
							{
								
								
								
								
								// A change of focused enemy re-arms EnemyReactionActive.
								if(StaticVariables.EnemyObject!=transform)
								{
									StaticVariables.EnemyObject = transform;
									StaticVariables.EnemyReactionActive = true;
								}
								
								
								
								transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader =  outline_difuse;
								lifeBar.gameObject.SetActive (true);
								lifeBarHandle();
								StaticVariables.EnemyAtFocus = transform;
								
								
								// The special move is offered only in the 3 to 3.7 band, never in
								// the plain WillyHitDistance case.
								if(HitConditions)
									SpecialMove = true;
								else
									SpecialMove =false;
								
								PublicScript.WillyCAnHitEnemy = true;
								
								
								
							}
							else
							{
								
								
								PublicScript.WillyCAnHitEnemy = false;
								
								SpecialMove = false;
								transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = difuse;
								lifeBar.gameObject.SetActive (false);
							}
							
							
							
							
						}
						else
						{
							SpecialMove = false;
							PublicScript.WillyCAnHitEnemy = false;
							
							transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = difuse;
							lifeBar.gameObject.SetActive (false);
							
							// Focus is released only if it points at this enemy, leaving another
							// enemy's focus untouched.
							if(StaticVariables.EnemyAtFocus==transform)
								StaticVariables.EnemyAtFocus =null;
						}
						
						// Runs whether or not this enemy has focus; any enemy this close stops
						// walking.
						if(hit.distance <EnemyFireDistance )
						{
							
							EnemyAnimator.SetBool("move",false); 
							
							if(hit.distance <EnemyHoldFireDist )
							{
								// dir is not normalized, so the test scales with distance. At 0.5
								// units the dot must exceed 0.25, which means cos above 0.5, so
								// the player must be within 60 degrees of the enemy's forward.
								float CheckEnemyFront = Vector3.Dot(dir,forward) ;
								
								// An enemy behind the player may attack whichever way it faces.
								WillyBackAttack = PublicScript.WillyangleDot > 150;
								
								if(CheckEnemyFront > 0.25f || WillyBackAttack)
								{
									//Only Original attacking Enemy will play the animation and other will not
									if(localIndex!=StaticVariables.EnemyLock)
									{
										
										// Enemies that don't hold the lock stand still with
										// attack_id cleared.
										EnemyAnimator.SetBool("move",false);
										EnemyAnimator.SetInteger("attack_id",0);
										
										if(alienWeaponEffect!=null)
											alienWeaponEffect.SetActive(false);
										
										// When the shared count is 1, this enemy's index is put
										// back to 1.
										if(StaticVariables.EnemyNo_Instatntiate == 1)
											localIndex = 1;
										
										
										
										
									}
									else
									{
										
										// Cleared again by EnemyReactionStartEvent and
										// EnemyBlockStartEvent.
										if(!StaticVariables.EnemyReactionPlayed)
										{
											// An attack starts only from the enemy's idle state
											// and while the player's next state isn't an attack,
											// so animations don't overlap.
											if (!Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("WillyAttacks") 
											    && !Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("PistolAttacks")
											    && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyAttacks") 
											    && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyReactions") 
											    && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyBlocks") 
											    && EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle") )	
											{
												print("Enemy Action1 Animation Played");
												// Cleared in EnemyAttackEndEvent.
												StaticVariables.LockAttackingEnemy = true;
												transform.LookAt(playerObject.transform);
												
												EnemyAnimator.SetInteger("attack_id",1);
												
												if(alienWeaponEffect!=null)
													alienWeaponEffect.SetActive(true);
												
												
												EnemyAnimator.SetTrigger("attack_trigger");
												
												
											}
										}
										
										
										
										
										
									}
									
									
								}
								
								
							}
							else
							{
								
								float CheckEnemyFront = Vector3.Dot(dir,forward) ;
								
								WillyBackAttack = PublicScript.WillyangleDot > 150;
								
								if(CheckEnemyFront > 0.25f || WillyBackAttack)
								{
									//Only Original attacking Enemy will play the animation and other will not
									if(localIndex!=StaticVariables.EnemyLock)
									{
										
										EnemyAnimator.SetBool("move",false);
										EnemyAnimator.SetInteger("attack_id",0);

										if(StaticVariables.EnemyNo_Instatntiate == 1)
											localIndex = 1;
										
										
										
										
									}
									else
									{
										
										if(!StaticVariables.EnemyReactionPlayed)
										{
											// Unlike the closer branch, this one does not check
											// the PistolAttacks tag.
											if (!Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("WillyAttacks") 
											    && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyAttacks") 
											    && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyReactions") 
											    && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyBlocks") 
											    && EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle") )	
											{
												print("Enemy Action Animation Played");
												StaticVariables.LockAttackingEnemy = true;
												transform.LookAt(playerObject.transform);

												EnemyAnimator.SetInteger("attack_id",2);
												
												if(alienWeaponEffect!=null)
													alienWeaponEffect.SetActive(true);
												EnemyAnimator.SetTrigger("attack_trigger");
											}
										}
										
										
										
										
									}
									
									
								}
								
								
							}
						}
					}
					else if(hit.collider.name== "DeadWilly")
					{
						
						// Once the linecast hits the dead player object, the enemy removes itself.
						EnemyAnimator.SetBool("move",false); 	
						print("willy dead");
						Destroy(gameObject);
					}
					else
					{
						// Something else blocks the line, so the enemy keeps walking and can't be
						// hit.
						EnemyAnimator.SetBool("move",true);
						PublicScript.WillyCAnHitEnemy = false;
						
						StaticVariables.WillyBackAngle = false;
						
					}
					
					
				}
			}
			else
			{
				StaticVariables.WillyBackAngle = false;
				PublicScript.WillyCAnHitEnemy = false;
			}
		}
	}
	
	void  LateUpdate ()
	{
	}





	/// <summary>
	/// Animation event that clears all three animator ints set just before attack_trigger.
	/// </summary>
	public void EnemyAttackStartEvent()
	{
		EnemyAnimator.SetInteger("reaction_id",0);
		EnemyAnimator.SetInteger("block_id",0);
		EnemyAnimator.SetInteger("attack_id",0);
	
	}

	void EnemyAttackEndEvent()
	{
		
		EnemyAnimator.SetInteger("reaction_id",0);
		EnemyAnimator.SetInteger("block_id",0);
		EnemyAnimator.SetInteger("attack_id",0);
		print("Attacke end Event called.....");
		// Releases the shared lock set when the attack started.
		StaticVariables.LockAttackingEnemy = false;
		
		// With int arguments Random.Range excludes the maximum, so afterAttack gets a whole value
		// from 1 to 4.
		float randomAfter = Random.Range(1,5);
		EnemyAnimator.SetFloat("afterAttack",randomAfter);

		if(alienWeaponEffect!=null)
			alienWeaponEffect.SetActive(false);


		
	}

	void EnemyReadyFightStartEvent()
	{
	}

	void EnemyReadyFightEndEvent()
	{
		
		EnemyAnimator.SetFloat("afterAttack",0);

		if(alienWeaponEffect!=null)
			alienWeaponEffect.SetActive(false);

	}


	/// <summary>
	/// Animation event. reactionId is passed to the player's animator unless WillyBackAttack forces
	/// reaction 5.
	/// </summary>
	public void WillyReactionEvent(int reactionId)
	{
		
		Debug.Log("Enemy Action Animation Start and Willy Reaction :"+reactionId);
		
		EnemyAnimator.SetInteger("reaction_id",0);
		EnemyAnimator.SetInteger("block_id",0);
		EnemyAnimator.SetInteger("attack_id",0);
		
		
		
		if(WillyBackAttack)
		{
			StaticVariables.WillyReactionEffects = true;
			//display enemy attack
			Willy_Animator.SetTrigger("ReactionTrigger");
			Willy_Animator.SetInteger("Reaction",5);
		}
		else
		{
			// Yields 0 or 1 with equal chance: 0 plays a hit reaction, 1 a block. Only the hit
			// sets WillyReactionEffects.
			int RandomNumber = Random.Range(0, 2);
			
			switch(RandomNumber)
			{
			case 0:
				//display reaction
				
				Willy_Animator.SetTrigger("ReactionTrigger");
				Willy_Animator.SetInteger("Reaction",reactionId);
				Willy_Animator.SetInteger("Block",0);
				StaticVariables.WillyReactionEffects = true;
				Debug.Log(" WIlly Reaction Id   : " + Willy_Animator.GetInteger("Reaction"));
				Debug.Log("call reaction with the reaction id");
				
				break;
			case 1:
				
				//display block reaction
				Willy_Animator.SetTrigger("BlockTrigger");
				Willy_Animator.SetInteger("Block",reactionId);
				Willy_Animator.SetInteger("Reaction",0);
				Debug.Log(" WIlly Block Id   : " + Willy_Animator.GetInteger("Block"));
				Debug.Log("call block with the reaction id");
				break;
				
			}
		}
	}


	public void EnemyReactionStartEvent()
	{
		EnemyAnimator.SetInteger("reaction_id",0);
		

		StaticVariables.EnemyReactionPlayed = false;
		// Damage is applied once per reaction start. Example with health 10 and damage 3: 7 stays
		// green (7 is not below 7), 4 turns yellow, 1 turns red, -2 dies.
		ThisEnemyHealth-=WillyPlayerScript.WeaponDamage;
		// Once the bar reaches zero width it stays at zero instead of being rescaled from health.
		if( lifeBar.localScale.x > 0 )
		{
			float newLifeBarValue = ThisEnemyHealth * lifeBarRatio;
			Vector3 TempScale = lifeBar.localScale;
			TempScale.x = newLifeBarValue;
			lifeBar.localScale = TempScale;
		}
		else
		{
			float newLifeBarValue = 0;
			Vector3 TempScale = lifeBar.localScale;
			TempScale.x = newLifeBarValue;
			lifeBar.localScale = TempScale;
		}
		lifeBarHandle();
		if(ThisEnemyHealth<1)
		{			

			float newLifeBarValue = 0;
			Vector3 TempScale = lifeBar.localScale;
			TempScale.x = newLifeBarValue;
			lifeBar.localScale = TempScale;
			StaticVariables.EnemyAtFocus = null;
			
			//Indx will change
			StaticVariables.EnemyIndexCorrectn = StaticVariables.EnemyNo_Instatntiate;
			// Sets up the index handover traced in Update.
			StaticVariables.EnemyDeadIndex = localIndex;
			
			PublicScript.WillyCAnHitEnemy = false;
			SpecialMove = false;
			EnemyAnimator.SetTrigger("die_trigger");
			// The death animation is chosen from WeaponState: slot 2 equal to 2 gives die_id 2,
			// slot 3 or 4 equal to 2 gives 3, otherwise 1.
			if(StaticVariables.WeaponState[2]==2)
				EnemyAnimator.SetInteger("die_id",2);
			else if(StaticVariables.WeaponState[4]==2 || StaticVariables.WeaponState[3]==2)
				EnemyAnimator.SetInteger("die_id",3);
			else				
				EnemyAnimator.SetInteger("die_id",1);
			// Disabling the component stops Update, so the dead enemy no longer chases or seeks
			// focus.
			enabled =false;
		}
	

		attackId = 0;
		

	}

	public void EnemyReactionEndEvent()
	{

	}

	public void EnemyBlockStartEvent()
	{
		StaticVariables.EnemyReactionPlayed = false;
		EnemyAnimator.SetInteger("block_id",0);
		attackId = 0;



	}

	public void EnemyBlockEndEvent()
	{

	}

	/// <summary>
	/// Forces the player into attack 10 and turns it toward the shared StaticVariables.EnemyObject.
	/// </summary>
	public void SpecialEffectWilly()
	{
		//Special Move
		SpecialMove = false;
		int attackIdWilly = 10;
		Willy_Animator.SetInteger("Attack",attackIdWilly);
		
		
		Willy_Animator.SetTrigger("AttackTrigger");
		
		//Looking towards to enemy
		playerObject.transform.LookAt(StaticVariables.EnemyObject);
	
	}

	public void lifeBarHandle()
	{
		// Thresholds are 40% and 70% of starting health. With 10 starting health, 3 is red, 5 is
		// yellow and 7 is green.
		if( ThisEnemyHealth < (enemyHelthConst * 0.4) )	// red
			lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.red;
		else if (ThisEnemyHealth < (enemyHelthConst * 0.7) )		// yellow
			lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.yellow;
		else	// green
			lifeBar.GetChild(0).GetComponent<Renderer>().material.color = Color.green;

	}

}
