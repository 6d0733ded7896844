/*
 * Simpler enemy melee controller. playerObject must be assigned before Start, which reads its
 * Animator. Each frame it chases the hero within maxDistance and casts a line from 0.3 above
 * itself to the hero. The hit distance decides whether the hero can hit it, whether it sits behind
 * the hero, and whether it attacks. Animator events zero animator ids, play a hero reaction or
 * block, take one life per reaction, and track reactionOn and count.
 */
using UnityEngine;

[System.Serializable]
public class newEnemyAi : MonoBehaviour
{
	public GameObject playerObject;
	private Animator EnemyAnimator;
	private Animator Willy_Animator;
	public float WillyHitDistance = 0.55f;
	public float EnemyHitDistance = 0.55f;
	public float EnemyMaxWalkDist;
	public float maxDistance = 5.0f;
	/// <summary>
	/// Incremented in WillyReactionEvent and decremented in EnemyAttackEndEvent.
	/// </summary>
	public int count;
	public float maxDistanceSquared;
	public bool WillyCAnHitEnemy;
	public bool WillyBackAttack;
	protected Vector3 startPosition;
	public NavMeshAgent agent;
	private int attackId;
	/// <summary>
	/// True between a reaction or block start event and its end event.
	/// </summary>
	private bool reactionOn;
	private int EnemyIdle;
	public int thisEnemyLife = 10;
	private bool dieAnimOn;

	public virtual void Start()
	{
		EnemyAnimator = GetComponent<Animator>();
		Willy_Animator =  playerObject.GetComponent<Animator>();	

		startPosition = transform.position;
		agent = GetComponent<NavMeshAgent>();

		// Full-path hash compared against the next state's nameHash in Update.
		EnemyIdle = Animator.StringToHash("Base Layer.idle_goblin");


	}

	public virtual void Update() 
	{
		// dieAnimOn latches, so the die trigger fires once; the rest of Update keeps running.
		if(thisEnemyLife < 1 && !dieAnimOn)
		{
			dieAnimOn = true;
			EnemyAnimator.SetTrigger("die");
		}
		// Clears attackId once the animator is heading into idle_goblin.
		if(attackId != 0)
		{
			if(EnemyAnimator.GetNextAnimatorStateInfo(0).nameHash == EnemyIdle)
				EnemyReadyFightEndEvent();

		}
		float distanceSquared = maxDistance * maxDistance;
		Vector3 forward =  transform.TransformDirection(Vector3.forward);
		Vector3 localPlayerPos = playerObject.transform.localPosition - transform.localPosition;

		bool inDistance =  localPlayerPos.sqrMagnitude < distanceSquared;        // check if player is near.
		StaticVariables.EnemyInRange = inDistance;
		if(inDistance)
		{
			agent.SetDestination(playerObject.transform.position); //target
			transform.LookAt(agent.steeringTarget);
			EnemyAnimator.SetBool("move", true);

			RaycastHit hit = new RaycastHit();
			Vector3 enemyBegin = transform.position + new Vector3(0.0f,0.3f,0.0f);
			Vector3 enemyEnd = playerObject.transform.position + new Vector3(0.0f,0.3f,0.0f);
			 
			if(Physics.Linecast(enemyBegin, enemyEnd, out hit)) 
			{ 
				Debug.DrawLine(enemyBegin, enemyEnd, Color.white);
				
				if(hit.collider.name == "Willy_IN_Tpose")
				{  
					float enemyAhead = 0f;
					if(!(hit.distance >= WillyHitDistance))
					{
						//Willy can hit enemy or not
						
						Vector3 Direction =  playerObject.transform.TransformDirection(Vector3.forward);
						Vector3 diffDir = transform.position - playerObject.transform.localPosition;
						// How far ahead of the hero, along the hero's facing, this enemy stands;
						// negative means behind.
						enemyAhead = Vector3.Dot(diffDir, Direction);
						// TrueAngle is written with enemyAhead and then reset to 0 inside this
						// branch, so this class leaves 0 there after it runs.
						if(enemyAhead > 0.1f && StaticVariables.TrueAngle < enemyAhead )
						{
							StaticVariables.TrueAngle = enemyAhead;
							
							if(StaticVariables.EnemyObject != transform)
							{
								StaticVariables.EnemyObject = transform;
								StaticVariables.EnemyReactionActive = true;
							}
						
							WillyCAnHitEnemy = true;
							StaticVariables.TrueAngle = 0;
						}
						else
						{
							WillyCAnHitEnemy = false;
						}
					
					}
					else
					{
						WillyCAnHitEnemy = false;
					}

					// Equivalent to d < EnemyHitDistance.
					if(!(hit.distance >= EnemyHitDistance))
					{
						
						float checkEnemyFront = Vector3.Dot(localPlayerPos, forward);
						
						// enemyAhead stays 0 beyond WillyHitDistance, so a back attack needs the enemy
						// both within that distance and more than 0.15 behind the hero.
						if(enemyAhead < -0.15f )
						WillyBackAttack = true;
						else
						WillyBackAttack = false;


						bool infront = checkEnemyFront > 0.25f;
						// Same idle and tag gating as in the werewolf, with attack ids 1 to 4.
						if((infront || WillyBackAttack) && !Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("WillyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyAttacks") && !EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyReactions") && 
							!EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyBlocks") && EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle")) 
						{ 
							attackId = Random.Range(1, 5);
							EnemyAnimator.SetInteger("attack_id", attackId); 
							EnemyAnimator.SetTrigger("attack_trigger"); 

						} 

						// Nested in the EnemyHitDistance test, so the enemy stops only when d is
						// below both distances.
						if(!(hit.distance >= EnemyMaxWalkDist))
						{
							EnemyAnimator.SetBool("move", false);

						}
					}

				}
				else
				{
					EnemyAnimator.SetBool("move", true);
					WillyCAnHitEnemy = false;
					StaticVariables.WillyBackAngle = false;
				}

			}

		}
		else
		{
			EnemyAnimator.SetBool("move", false);
			WillyCAnHitEnemy = false;
			StaticVariables.WillyBackAngle = false;

		}
		
	}
	   
	public virtual void EnemyAttackStartEvent() {
    	 

     	reactionOn = false;
    	EnemyAnimator.SetInteger("reaction_id", 0);
   		EnemyAnimator.SetInteger("block_id", 0);
   		EnemyAnimator.SetInteger("attack_id", 0); 


    }
   
	public virtual void EnemyAttackEndEvent() {
     

    count--;
     reactionOn = false;
     int rand = Random.Range(1, 5);
     // Here afterAttack is an integer parameter holding 1 to 4.
     EnemyAnimator.SetInteger("afterAttack", rand);


    }
   
	public virtual void EnemyReadyFightStartEvent() {
     reactionOn = false;

     EnemyAnimator.SetInteger("afterAttack", 0);
    }
   
	public virtual void EnemyReadyFightEndEvent() {
      attackId = 0;
    }
   
	public virtual void WillyReactionEvent(int reactionId) {
     Debug.Log("Enemy Action Animation Start and Willy Reaction :" + reactionId );

		reactionOn = false;
		count ++;
     EnemyAnimator.SetInteger("reaction_id", 0);
     EnemyAnimator.SetInteger("block_id", 0);
     EnemyAnimator.SetInteger("attack_id", 0); 

    if(WillyBackAttack)
		{
			Willy_Animator.SetTrigger("ReactionTrigger");
			Willy_Animator.SetInteger("Reaction", 5);
		}
		else
		{
			// Yields 0 or 1: 0 plays reactionId as a reaction, 1 as a block, so the default case
			// is never reached.
			int rand = Random.Range(0, 2);
			switch (rand)
			{
				case 0:
					Willy_Animator.SetTrigger("ReactionTrigger");
					Willy_Animator.SetInteger("Reaction",reactionId);
					Willy_Animator.SetInteger("Block",0);

				break;
				case 1:
					Willy_Animator.SetTrigger("BlockTrigger"); 
					Willy_Animator.SetInteger("Block",reactionId);
					Willy_Animator.SetInteger("Reaction",0);

				break;
				default:
				break;
			}
		}

    }

	public virtual void EnemyReactionStartEvent() {
		Debug.Log(" Enemy Reaction Animation CAlled ..");

     EnemyAnimator.SetInteger("reaction_id", 0);
     // Exactly one life per reaction. With the default 10, the tenth reaction brings life to 0 and
     // the die trigger fires.
     thisEnemyLife --;
     attackId = 0;
     reactionOn = true;
    }
   
	public virtual void EnemyReactionEndEvent() {reactionOn = false;}
   
	/// <summary>
	/// A block sets reactionOn but leaves life unchanged.
	/// </summary>
	public virtual void EnemyBlockStartEvent() {
     EnemyAnimator.SetInteger("block_id", 0);
     attackId = 0;
     reactionOn = true;

    }
   
	public virtual void EnemyBlockEndEvent() {reactionOn = false;}

   
    public virtual void Main() {}
}
