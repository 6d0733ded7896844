/*
 * Drives one reaper enemy that chases the player object with a NavMeshAgent while within
 * maxDistance, and uses a linecast from RayStartPoint to decide three things: whether it is the
 * focused enemy, whether it can be hit, and which attack to start. Enemies coordinate through
 * StaticVariables, which holds the focused enemy (EnemyObject, EnemyAtFocus), the attack lock
 * (EnemyLock, LockAttackingEnemy), reaction flags, and an index scheme that renumbers enemies
 * after a death. Animator events call the public *Event methods to clear animator parameters,
 * apply damage, resize the life bar and start the death. Start must run before Update because it
 * fetches every component and scene object that Update uses.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GrimReaperAI : MonoBehaviour{

	public GameObject playerObject;
	
	private Animator EnemyAnimator; //enemy anims
	private Animator Willy_Animator;

	public float MagicEffect = 0.55f;   // to fine tune reaper ai, look at how dark magic and scythe attacks 
	public float ScytheAttack;   // relates to distance

	public float maxDistance = 5;
	public float maxDistanceSquared;
	public GameObject RayStartObject;
	public bool WillyCAnHitEnemy;
	public bool WillyBackAttack;
	
	protected Vector3 startPosition;
	public NavMeshAgent agent;  // path navigation grid agent

	private int attackId;
	
	public int ThisEnemyHealth = 10;
	private bool dieAnimOn;
	public PublicEnemyAI PublicScript;
	public PlayerDetection WillyPlayerScript;
	public bool GrimReaperWalk;
	/// <summary>
	/// Only the enemy whose localIndex equals StaticVariables.EnemyLock starts attacks; the others
	/// idle while in attack range.
	/// </summary>
	public int localIndex; // each enemy has a local index
	public int prevIndex;
	public bool SpecialMove;
	public PublicEnemyAI ForAngleCheck;
	public GameObject magic_point;
	public GameObject scythe_point;
	public effect_setting effects;    // for reaper, extra magic effects incl. light
	public Shader outline_difuse;    // for the selected enemy dark energy shader effect
	public Shader difuse;            // normal, non-selected enemy shader
	public Transform lifeBar;	// visible enemy life bar

	/// <summary>
	/// The bar's x scale is ThisEnemyHealth times this ratio; it is not set in this class, so a
	/// value of 0 collapses the bar on the first hit.
	/// </summary>
	public float lifeBarRatio;
	/// <summary>
	/// Starting health, captured in Start, that lifeBarHandle treats as full health for its colour
	/// thresholds.
	/// </summary>
	public int enemyHelthConst;

    public AudioClip scythe_attack_sound;

	public virtual void Start () {
		lifeBar = transform.FindChild ("LifeBar");
		lifeBarHandle ();

		enemyHelthConst = ThisEnemyHealth;

		outline_difuse = Shader.Find ("Outlined/Diffuse");
		difuse = Shader.Find ("Legacy Shaders/Diffuse");

		playerObject = GameObject.Find ("Willy_IN_Tpose");
		// Pre-increment gives enemies 1-based indices in spawn order: the first enemy started gets
		// 1, the second gets 2.
		localIndex = ++StaticVariables.EnemyNo_Instatntiate;
		
		RayStartObject = transform.Find ("RayStartPoint").gameObject;
		
		PublicScript = GetComponent<PublicEnemyAI>();
		WillyPlayerScript = playerObject.GetComponent<PlayerDetection>();			
		EnemyAnimator = GetComponent<Animator>();
     	Willy_Animator=playerObject.GetComponent<Animator>();
     	
     	startPosition = transform.position;   // startPosition not used, only set
     	
		agent = GetComponent<NavMeshAgent>();		

		ForAngleCheck = PublicScript;		
		// Each newly started enemy takes the shared focus slot and re-arms the reaction flag.
		StaticVariables.EnemyObject = transform;
		
		StaticVariables.EnemyReactionActive = true;
		
		magic_point = GameObject.Find ("Cube1_effect_right_hand");
		scythe_point = GameObject.Find ("Cube2_effect_left_hand");
		
		// Both hand effects start hidden; Update shows one of them when it picks a melee or magic
		// attack.
		magic_point.SetActive(false);
		scythe_point.SetActive(false);
		}
		
	public virtual void Update (){
			
		if (StaticVariables.willyDead == false){
			// A death sets EnemyIndexCorrectn to the spawn count, and the enemy holding that
			// highest index takes the dead enemy's index. For example, with three enemies, if
			// enemy 2 dies, enemy 3 becomes 2.
			if (StaticVariables.EnemyIndexCorrectn == localIndex) {
				localIndex = StaticVariables.EnemyDeadIndex;
				StaticVariables.EnemyIndexCorrectn = 0;
			}
			
			// Comparing squared lengths avoids a square root: with maxDistance 5, the player is in
			// range when the squared offset is under 25.
			float rangeSquared = maxDistance * maxDistance;
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			Vector3 distFromPlayer = playerObject.transform.localPosition -
										transform.localPosition;
			
			// EnemyInRange is one shared static, and every enemy overwrites it each frame.
			StaticVariables.EnemyInRange = distFromPlayer.sqrMagnitude < rangeSquared;
			
			if(StaticVariables.EnemyInRange == true){

    			agent.SetDestination(playerObject.transform.position);

    			// Facing the agent's next path corner, not the player, keeps the reaper turned
    			// along its route.
    			transform.LookAt(agent.steeringTarget);

    			EnemyAnimator.SetBool("move",true);
				
				RaycastHit hit;
				Vector3 rayStart = RayStartObject.transform.position;
				Vector3 playerPos = playerObject.transform.position+new Vector3(0,0.3f,0);
				
				// Linecast reports the first collider between the ray start and the raised player
				// point, so anything in between lands in the final else branch.
				if (Physics.Linecast(rayStart, playerPos, out hit))
				{
					Debug.DrawLine(rayStart, playerPos, Color.white);
			
    				if(hit.collider.name=="Willy_IN_Tpose"){

    					// && binds tighter than ||, so this reads (3 < d < 3.7) || d <
    					// WillyHitDistance; the 3 to 3.7 band is also the one that sets
    					// SpecialMove.
    					if(hit.distance < 3.7f && hit.distance > 3 || (hit.distance < StaticVariables.WillyHitDistance)){
                            Vector3 EnemyDirection =transform.position-playerObject.transform.localPosition ;
                            Vector3 WillyForwardDir=playerObject.transform.forward;
                            // Vector3.Angle returns 0 to 180 degrees between the player's forward
                            // and the direction toward this enemy; 0 means the player faces it
                            // head on.
                            float angle = Vector3.Angle(EnemyDirection, WillyForwardDir);
                            PublicScript.WillyangleDot=angle;

                            // Inside the attack cone, ForAngleCheck is pointed at the currently
                            // focused enemy so that the two angles can be compared next.
                            if((PublicScript.WillyangleDot < StaticVariables.attackAngle) && (StaticVariables.EnemyObject != null)){
    								ForAngleCheck = StaticVariables.EnemyObject.GetComponent<PublicEnemyAI>();
    								// If the stored focus object has no PublicEnemyAI, focus falls
    								// back to this enemy, which then compares with its own angle.
    								if (ForAngleCheck == null) { StaticVariables.EnemyObject = transform; ForAngleCheck = PublicScript; }
    							}
    							
                            // This enemy takes focus when it is inside the cone and no farther off
                            // the player's facing than the focused one. For example, focused enemy
                            // at 20 degrees, this one at 12, attackAngle 30: 20 >= 12, so it takes
                            // focus, and on its next frame the other sees 12 >= 20 fail and
                            // unhighlights itself.
                            if((ForAngleCheck.WillyangleDot >= PublicScript.WillyangleDot) && (PublicScript.WillyangleDot < StaticVariables.attackAngle)){
                                    // EnemyReactionActive is raised again only when focus actually
                                    // moves to this enemy.
                                    if(StaticVariables.EnemyObject != transform){
    									StaticVariables.EnemyObject = transform;
    									StaticVariables.EnemyReactionActive = true;
    								}
    								
    								// The outline shader on the first child's first material marks
    								// the focused enemy; the else branches put the plain diffuse
    								// shader back.
    								transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = outline_difuse;
    								  
    								lifeBar.gameObject.SetActive (true);					
                                    lifeBarHandle();
    								
    								if(hit.distance < 3.7f && hit.distance > 3) SpecialMove = true;
    								else SpecialMove = false;
    								
    								StaticVariables.EnemyAtFocus = transform;
    								PublicScript.WillyCAnHitEnemy = true;
    							}
    							else{
    							    // Focus is cleared only when it points at this enemy, so
    							    // another enemy's focus survives.
    							    if (StaticVariables.EnemyAtFocus == transform) StaticVariables.EnemyAtFocus = null;
    								PublicScript.WillyCAnHitEnemy = false;
    								SpecialMove = false;
									transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = difuse;
									lifeBar.gameObject.SetActive (false); 
    							} 							
    						}
    					else{
							SpecialMove = false;
							PublicScript.WillyCAnHitEnemy = false;
							transform.GetChild(0).gameObject.GetComponent<Renderer>().materials[0].shader = difuse;
							lifeBar.gameObject.SetActive (false); 
							
						} 
    					// Below MagicEffect the reaper is in attack range; below the smaller
    					// ScytheAttack it uses the close attacks 8 to 11, otherwise the 1 to 7 set
    					// further down.
    					if(hit.distance < MagicEffect){
							if(hit.distance < ScytheAttack){
            					EnemyAnimator.SetBool("move",false);
						
            					// The dot product is positive when the player stands in front of
            					// the reaper, and 0.25 demands a clear frontal position. An angle
            					// over 150 degrees means the reaper is behind the player, which
            					// also permits an attack.
            					float checkfordifference= Vector3.Dot(distFromPlayer,forward);
    							WillyBackAttack = (PublicScript.WillyangleDot>150);
								
                                if((checkfordifference > 0.25f) || WillyBackAttack){

                                    if(localIndex != StaticVariables.EnemyLock){
									   EnemyAnimator.SetBool("move",false);
					 				   EnemyAnimator.SetInteger("attack_id", 0);       //idle
                                       // With the spawn counter at 1, the index is forced back to
                                       // 1.
                                       if(StaticVariables.EnemyNo_Instatntiate==1)localIndex = 1;  // only useful for 2nd enemy
                                        }
							
    						        else if  (StaticVariables.EnemyReactionPlayed==false){
        						    // An attack starts only when no reaction is pending, the
        						    // player's next state is not tagged WillyAttacks, and this
        						    // enemy's current state is tagged idle rather than attack,
        						    // reaction or block.
        						    if(!Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("WillyAttacks")){
        							if(!EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyAttacks")){
        							if(!EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyReactions")){
        							if(!EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyBlocks")){
        							if(EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle")){
    								    StaticVariables.LockAttackingEnemy = true; // lock out becomes false when the attack ends
									    // Integer Random.Range excludes its upper bound, so the
									    // ids are 8 to 11.
									    EnemyAnimator.SetInteger("attack_id", Random.Range(8,12));  // dark energy attacks which burn and also fly up
					 				    EnemyAnimator.SetTrigger("attack_trigger");				
										
    							}}}}}}
							}
						}
    					else{
							// Random.Range(1,3) yields 1 or 2 and is rerolled every frame, so on
							// about half the frames in this band the reaper keeps moving.
							int meleeOrDist= Random.Range(1,3);
							
						    if(meleeOrDist ==1)EnemyAnimator.SetBool("move",true); //reaper walks or hovers back a little, so player can run towards him
							
							else if (GrimReaperWalk == false){
            					float checkfordifference= Vector3.Dot(distFromPlayer,forward);
								WillyBackAttack = (PublicScript.WillyangleDot>150);
								
                                if((checkfordifference > 0.25f) || WillyBackAttack){

                                    if(localIndex != StaticVariables.EnemyLock){
									   EnemyAnimator.SetBool("move",false);
					 				   EnemyAnimator.SetInteger("attack_id", 0);       //idle
                                       if(StaticVariables.EnemyNo_Instatntiate==1)localIndex = 1;  // only useful for 2nd enemy
    						        }
							
    						        else if  (StaticVariables.EnemyReactionPlayed==false){
        						    if(!Willy_Animator.GetNextAnimatorStateInfo(0).IsTag("WillyAttacks")){
									if(!EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyAttacks")){
									if(!EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyReactions")){
									if(!EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnemyBlocks")){
									if(EnemyAnimator.GetCurrentAnimatorStateInfo(0).IsTag("idle")){
    								    StaticVariables.LockAttackingEnemy = true; // lock out becomes false when the attack ends
									    GrimReaperWalk = true; // for delay in magic attack
									    // MagicEffectDelay clears GrimReaperWalk after 6 to 9
									    // seconds; until then no further attack starts from this
									    // band.
									    StartCoroutine(MagicEffectDelay());

									    EnemyAnimator.SetInteger("attack_id", Random.Range(1,8));
									    EnemyAnimator.SetTrigger("attack_trigger");
    						        
										    // Reading attack_id back returns the value just set:
										    // ids 6 and 7 show the right-hand magic effect, and 1
										    // to 5 the left-hand scythe effect.
										    if(EnemyAnimator.GetInteger("attack_id") >=6)magic_point.SetActive(true);
    								        else scythe_point.SetActive(true);
    								    
									}}}}}}
									
								}
							}
						}
					}  
					}
					else if(hit.collider.name=="DeadWilly"){
				 		// Seeing the DeadWilly collider removes this reaper from the scene.
				 		EnemyAnimator.SetBool("move",false);
						Destroy(this.gameObject);
					}
					else {
						// Any other collider blocks the line, so the reaper keeps walking, cannot
						// be hit, and the back-angle flag is cleared.
						EnemyAnimator.SetBool("move",true);
                        PublicScript.WillyCAnHitEnemy = false;
                        StaticVariables.WillyBackAngle = false;
                    }
    			}
			}
			else{
				// Out of range the reaper stands still and cannot be hit.
				EnemyAnimator.SetBool("move",false);
                PublicScript.WillyCAnHitEnemy = false;
                StaticVariables.WillyBackAngle = false;
			}
		}
	}
    public virtual void LateUpdate(){
	}
	
	/// <summary>
	/// Clearing all three id parameters at attack start means later transitions do not see the
	/// previous attack, reaction or block id.
	/// </summary>
	public virtual void EnemyAttackStartEvent(){

    	EnemyAnimator.SetInteger("reaction_id", 0);
    	EnemyAnimator.SetInteger("block_id", 0);
    	EnemyAnimator.SetInteger("attack_id", 0);
	}

	public virtual void EnemyAttackEndEvent(){
        StaticVariables.EnemyLock = 0;

        // The integer overload returns 1, 2 or 3, which becomes the afterAttack float; setting
        // EnemyLock to 0 and clearing LockAttackingEnemy releases the lock taken in Update.
        float randomFloat= Random.Range(1,4);


        StaticVariables.LockAttackingEnemy = false;
		
		EnemyAnimator.SetFloat("afterAttack", randomFloat);
	}
	
	public virtual void EnemyReadyFightStartEvent(){
	}

	public virtual void EnemyReadyFightEndEvent(){
		// Resets the post-attack branch and the stored attack id once the ready pose ends.
		EnemyAnimator.SetFloat("afterAttack", 0);
		attackId = 0;
	}

	public virtual void WillyReactionEvent(int reactionId){
		EnemyAnimator.SetInteger("reaction_id", 0);
		EnemyAnimator.SetInteger("block_id", 0);
		EnemyAnimator.SetInteger("attack_id", 0);
		
		// WillyBackAttack is carried over from the last attack decision: it forces player reaction
		// 5 and raises the effects flag, otherwise the given reactionId is used and the player's
		// block is cleared.
		if(WillyBackAttack){
			StaticVariables.WillyReactionEffects = true;
			Willy_Animator.SetTrigger ("ReactionTrigger");
            Willy_Animator.SetInteger ("Reaction",5); 
        }
		else{
         	Willy_Animator.SetTrigger ("ReactionTrigger");
            Willy_Animator.SetInteger ("Reaction",reactionId); 
			Willy_Animator.SetInteger ("Block",0); 
			
		}
	}

	public virtual void EnemyReactionStartEvent(){
		EnemyAnimator.SetInteger("reaction_id", 0);
		StaticVariables.EnemyReactionPlayed = false;
		// One hit: for example, health 10, WeaponDamage 4 and lifeBarRatio 0.1 give health 6 and
		// bar x 0.6, which lifeBarHandle colours yellow.
		ThisEnemyHealth -= WillyPlayerScript.WeaponDamage;

		// The check uses the bar's scale from before this hit, so once x reaches 0 it stays 0.
		if (lifeBar.localScale.x > 0) {
			float tempLife = ThisEnemyHealth * lifeBarRatio;
			Vector3 tempScale = lifeBar.localScale;
			tempScale.x = tempLife;
			lifeBar.localScale = tempScale;
		} else {
			int tempLife = 0;
			Vector3 tempScale = lifeBar.localScale;
			tempScale.x = tempLife;
			lifeBar.localScale = tempScale;
		}
		lifeBarHandle ();

		// Health below 1 (so 0 or negative) forces the bar to zero width and starts the death.
		if(ThisEnemyHealth < 1){
			int tempLife = 0;
			Vector3 tempScale = lifeBar.localScale;
			tempScale.x = tempLife;
			lifeBar.localScale = tempScale;

			// Posts the renumbering request that Update consumes: the enemy whose localIndex
			// equals the spawn count takes this enemy's index.
			StaticVariables.EnemyIndexCorrectn = StaticVariables.EnemyNo_Instatntiate;
			
			StaticVariables.EnemyDeadIndex = localIndex;
			
			PublicScript.WillyCAnHitEnemy = false;
			SpecialMove = false;
			Time.timeScale = 0.3f;
			this.EnemyAnimator.SetInteger("die_id", 1);
			this.EnemyAnimator.SetTrigger("die_trigger");
			
			// Disabling the component stops Update, so this reaper no longer chases, focuses or
			// attacks.
			this.enabled = false;
			this.effects = this.gameObject.GetComponent("effect_setting") as effect_setting;
			this.effects.die_effect("spider");
			
			StaticVariables.EnemyAtFocus = null;
		}
		attackId = 0;
	}
	
	public virtual void EnemyReactionEndEvent(){
		// The integer overload gives 2 or 3 for the post-reaction branch.
		float randomFloat=Random.Range(2,4);
		
		EnemyAnimator.SetFloat("afterAttack", randomFloat);
		
	}  
	
   public virtual void EnemyBlockStartEvent(){
		// A block consumes the pending reaction the same way a reaction start does.
		StaticVariables.EnemyReactionPlayed = false;
		EnemyAnimator.SetInteger("block_id", 0);
		attackId = 0;
	}

	public virtual void EnemyBlockEndEvent(){

	}
	
	  
     public virtual IEnumerator MagicEffectDelay() {
        // The integer overload excludes 10, so the delay is 6 to 9 whole seconds.
        yield return new WaitForSeconds(Random.Range(6,10));   // random delay in attacks
		GrimReaperWalk = false;
   }

   public virtual void lifeBarHandle(){
			// Colours are relative to starting health: with 10, health 3 is red (below 4), 5 is
			// yellow (below 7) and 7 is green.
			if (ThisEnemyHealth < enemyHelthConst * 0.4f)
				lifeBar.GetChild (0).GetComponent<Renderer> ().material.color = Color.red;
			else if (ThisEnemyHealth < enemyHelthConst * 0.7f)
				lifeBar.GetChild (0).GetComponent<Renderer> ().material.color = Color.yellow;
			else
				lifeBar.GetChild (0).GetComponent<Renderer> ().material.color = Color.green;
		}

	
    }
