/*
 * Runs a shark that wanders on the NavMesh near the player, chases while the player is in water,
 * and bites on trigger contact. Each physics step, FixedUpdate chooses between wandering through
 * MoveRandomly and chasing through SetTarget. OnTriggerEnter stops the agent and starts the
 * AttackTarget loop. OnTriggerExit turns navigation back on and clears targetInRange a second
 * later through EnableNavigation. isSearching and targetInRange are the flags these paths share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Shark : CharacterBehaviour
{
    public UnityEngine.AI.NavMeshAgent navMeshPosition;
    public float walkRadius = 120;
    public float sharkSpeed = 1f;
    public float sharkRotationSpeed = 1f;
    public float timeBeetwenAttack = 1.6f;
    public float sharkAttackRange = 4.0f;
    private GameObject target;
    private Vector3 finalRandomPosition;
    private Vector3 dif;
    /// <summary>
    /// isSearching stays true while MoveRandomly looks for a point, so FixedUpdate's guarded
    /// branches don't start another search during it.
    /// </summary>
    private bool isSearching = false, hasAttacked = false;
    private Vector3 lastDestination;
    void Awake()
    {
        dif = this.transform.position - navMeshPosition.transform.position;
        isInitialized = true;
    }

 
    public Animator anim;
    public bool targetInRange;
    bool isInitialized = false;

    void Start()
    {
        StartCoroutine(MoveRandomly());
       
    }
    public void SetTarget(GameObject t)
    {
        // Keeps the agent's own height, so only the player's horizontal position is chased. A null
        // target only schedules targetInRange to clear after a second.
        if (t != null)
        {
            this.target = t;
            this.navMeshPosition.SetDestination(new Vector3(t.transform.position.x, navMeshPosition.transform.position.y, t.transform.position.z));
        }
        else StartCoroutine(EnableNavigation());
        
    }
  
    /// <summary>
    /// Picks a point within walkRadius of the player, snaps it to the NavMesh with area mask 1, and
    /// accepts it only if it lies ahead of the agent. A point behind the agent is redrawn on the
    /// next frame.
    /// </summary>
    public IEnumerator MoveRandomly()
	{

        if (PlayerBehaviour.instance != null)
        {
            lastDestination = finalRandomPosition;
            isSearching = true;
            while (true)
            {

                Vector3 randomDirection = Random.insideUnitSphere * walkRadius;
                randomDirection += PlayerBehaviour.instance.transform.position;

                UnityEngine.AI.NavMeshHit hit;

                UnityEngine.AI.NavMesh.SamplePosition(randomDirection, out hit, walkRadius, 1);
                finalRandomPosition = new Vector3(hit.position.x, hit.position.y, hit.position.z);

                yield return null;

                Vector3 dif = finalRandomPosition - this.navMeshPosition.transform.position;

                // Cosine between the agent's forward and the direction to the point, where a
                // negative value means behind and is rejected below. If the point equals the
                // agent's position the division gives NaN, both comparisons are false, and the
                // point is accepted.
                float cosAngle = (this.navMeshPosition.transform.forward.x * dif.x + this.navMeshPosition.transform.forward.y * dif.y + this.navMeshPosition.transform.forward.z * dif.z) / (this.navMeshPosition.transform.forward.magnitude * dif.magnitude);

                if (cosAngle > 1.0f || cosAngle < 0.0f)
                    continue;

                // With the agent disabled, the loop ends without setting a destination and
                // isSearching stays true.
                if (this.navMeshPosition.enabled)
                {
                    this.navMeshPosition.SetDestination(finalRandomPosition);
                    isSearching = false;
                }
                break;

            }
        }

	}
	
    /// <summary>
    /// Attacks only while targetInRange is set. If the player is beyond sharkAttackRange at the
    /// check, the coroutine ends and schedules nothing further.
    /// </summary>
    IEnumerator AttackTarget()
    {
        if (PlayerBehaviour.instance != null && targetInRange)
        {
            if (!hasAttacked)
            {
                if (Vector3.Distance(PlayerBehaviour.instance.transform.position, transform.position) < sharkAttackRange)
                {
                    anim.SetTrigger("Attack");
                    hasAttacked = true;
                    // Deals 20 damage, then repeats every timeBeetwenAttack seconds while the
                    // player stays within range.
                    PlayerBehaviour.instance.TakeDamage(20);

                    // hasAttacked blocks a second bite until this wait ends.
                    yield return new WaitForSeconds(timeBeetwenAttack);

                    hasAttacked = false;
                    StartCoroutine(AttackTarget());
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (PlayerBehaviour.instance != null)
        {
            // Once the path is computed and the player is out of water, the target is dropped and
            // the agent is re-enabled for wandering.
            if (!navMeshPosition.pathPending && !PlayerBehaviour.instance.isInWater)

            {
                target = null;
                navMeshPosition.enabled = true;
                hasAttacked = false;
                // A new point is drawn within 8 units beyond stoppingDistance, before the agent
                // fully stops.
                if (navMeshPosition.remainingDistance <= navMeshPosition.stoppingDistance + 8 && !isSearching)
	            {
                    StartCoroutine(MoveRandomly());
	            }
            }
            else
            {
                // Chases only a live player in water, only while not already in contact, and only
                // during GAME_STATE.GAME. SetTarget then runs each physics step and refreshes the
                // destination.
                if (PlayerBehaviour.instance.isInWater && !targetInRange && PlayerBehaviour.instance.character_state != CHARACTER_STATE.DEAD && GameController.instance.gameState == GAME_STATE.GAME)
                {

                    SetTarget(PlayerBehaviour.instance.gameObject);

                }
                else if ((!PlayerBehaviour.instance.isInWater || PlayerBehaviour.instance.character_state == CHARACTER_STATE.DEAD || GameController.instance.gameState != GAME_STATE.GAME) && !isSearching)
                {
                    // Both remaining branches wander. This one runs only when no search is
                    // running, while the final else starts MoveRandomly regardless.
                    target = null;
                    StartCoroutine(MoveRandomly());
                }
                else { target = null; StartCoroutine(MoveRandomly()); }
            }

            

        }
        
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player" && GameController.instance.gameState == GAME_STATE.GAME)
        {
            StopAllCoroutines();
            
            targetInRange = true;
            navMeshPosition.velocity = Vector3.zero;
            navMeshPosition.enabled = false;
            // Disabling the agent hands motion to the Rigidbody, which carries on along the
            // shark's forward at the player's current speed.
            this.body.velocity = this.transform.forward * PlayerBehaviour.instance.body.velocity.magnitude;

            hasAttacked = false;
            StartCoroutine(AttackTarget());
        }
    }
    void OnTriggerExit(Collider coll)
    {
        // && binds tighter than ||, so while the player is dead, any exiting collider runs this
        // block.
        if (coll.gameObject.tag == "Player" && GameController.instance.gameState == GAME_STATE.GAME || PlayerBehaviour.instance.character_state == CHARACTER_STATE.DEAD)
        {
            this.body.velocity = Vector3.zero;
            this.navMeshPosition.enabled = true;
            isSearching = false;
            StopAllCoroutines();
            StartCoroutine(EnableNavigation());
        }
    }
    /// <summary>
    /// FixedUpdate chases only when targetInRange is false, so the one-second delay holds off a new
    /// chase right after contact ends.
    /// </summary>
    IEnumerator EnableNavigation()
    {
        yield return new WaitForSeconds(1);

        targetInRange = false;

        yield return null;
    }
}
