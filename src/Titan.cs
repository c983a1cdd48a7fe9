/*
 * Controls a networked melee monster with the same timing scheme as Hoover: after spawnTime, one
 * coroutine re-chooses the nearest target and state every updateTime seconds while another calls
 * the matching handler each frame. Idle counts down to a random patrol point, Chase and Attack
 * share a countdown that times swings, and a swing lands through an RPC after attackAnimOffset.
 * When TakeDamage drops health to zero, Death ends both loops, drops items and removes the object
 * after five seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Titan : Monster
{
    private Transform myTransform;
    private Transform target;
    private bool isDeath;
    private float _patrolStayTime;
    private float _attackRateTime;
    private Vector3[] patrolPosition;

    public NavMeshAgent agent;
    public Animation anim;
    public HitInteraction hitInteraction;
    public HitDisplayText hitDisplayText;
    public float spawnTime = 1f;
    public float updateTime = 0.2f;
    public float patrolStayTime;
    public float patrolMovementSpeed;
    public float chaseRange;
    public float chaseMovementSpeed;
    public float attackRange;
    public float attackRateTime;
    public float attackDelayTime;
    public float attackAnimOffset;

    private List<Transform> targets = new List<Transform>();
    private bool patrolling;
    private int patrolIdx;

    /// <summary>
    /// Start is a coroutine, so the AI loops begin only after spawnTime seconds and after
    /// Initialize has set the transform cache and patrol points.
    /// </summary>
    private IEnumerator Start () {
        Initialize();
        Spawn();
        
        yield return new WaitForSeconds(spawnTime);

        StartCoroutine(CheckMonsterState(updateTime));
        StartCoroutine(UpdateAI());
    }

    private IEnumerator CheckMonsterState (float t) {
        while(!isDeath) {
            yield return new WaitForSeconds(t);
            // While in Death the state is left alone until UpdateAI runs Death() and ends this
            // loop.
            if(monsterState == MonsterState.Death) continue;

            // In-place sort by distance; index 0 is the nearest, so with players 2 and 7 units
            // away the one at 2 is chosen.
            targets.Sort(delegate(Transform x, Transform y) {
                return Vector3.Distance(x.position, myTransform.position).CompareTo(
                       Vector3.Distance(y.position, myTransform.position));
            });
            
            target = targets[0];
                         
            float dist = Vector3.Distance(target.position, myTransform.position);
            // attackRange is tested before chaseRange, and alreadyFind makes Chase win at any
            // distance outside attack range.
            if(dist <= attackRange) {
                monsterState = MonsterState.Attack;
            }
            else if(dist <= chaseRange || alreadyFind) {
                monsterState = MonsterState.Chase;
            }
            else if(patrolling)
            {
                // Patrol holds from when Idle's timer sets patrolling until Patrol reaches its
                // point and clears it.
                monsterState = MonsterState.Patrol;
            }
            else
            {
                monsterState = MonsterState.Idle;
            }
        }
    }

    /// <summary>
    /// Handlers run every frame here while state changes only every updateTime seconds, so a
    /// handler repeats many times per decision.
    /// </summary>
    private IEnumerator UpdateAI () {
        while(!isDeath) {
            switch(monsterState) {
                case MonsterState.Idle:     Idle();     break;
                case MonsterState.Patrol:   Patrol();   break;
                case MonsterState.Chase:    Chase();    break;
                case MonsterState.Attack:   Attack();   break;
                case MonsterState.Death:    Death();    break;
            }
            yield return null;
        }
    }

    public override void SetTargets(List<Transform> targets)
    {
        // Stores the caller's list itself, which the state check sorts in place.
        this.targets = targets;
    }

    protected override void Initialize ()
    {
        myTransform = transform;
        _patrolStayTime = patrolStayTime;
        _attackRateTime = attackRateTime;

        float distance = 3f;
        // Patrol points are fixed once at start, 3 units from the start position along +z, -z, -x
        // and +x.
        patrolPosition = new Vector3[4]
        {
            transform.position + Vector3.forward * distance,
            transform.position + Vector3.back * distance,
            transform.position + Vector3.left * distance,
            transform.position + Vector3.right * distance
        };
    }

    protected override void Spawn () { }

    protected override void Idle ()
    {
        _patrolStayTime -= Time.deltaTime;
        if(_patrolStayTime <= 0f)
        {
            // Picks one of the four points at random, 0 to 3 inclusive, and may pick the point
            // just visited.
            patrolIdx = Random.Range(0, patrolPosition.Length);
            patrolling = true;
            return;
        }

        anim.CrossFade(monsterAnimations.idle);
    }

    protected override void Patrol ()
    {
        agent.speed = patrolMovementSpeed;
        agent.SetDestination(patrolPosition[patrolIdx]);

        anim.CrossFade(monsterAnimations.walk);

        float dist = Vector3.Distance(patrolPosition[patrolIdx], myTransform.position);
        // Arrival resets the idle timer to patrolStayTime and clears patrolling, so the next state
        // check returns the monster to Idle.
        if(dist <= agent.stoppingDistance + 0.1f)
        {
            _patrolStayTime = patrolStayTime;
            patrolling = false;
        }
    }

    protected override void Chase ()
    {
        if(target == null)
            return;

        agent.speed = chaseMovementSpeed;
        agent.SetDestination(target.position);
        
        anim.CrossFade(monsterAnimations.run);

        alreadyFind = true;
        // Holding the countdown at attackDelayTime while chasing sets the wait before the first
        // swing after the target enters attackRange.
        _attackRateTime = attackDelayTime;
    }

    protected override void Attack ()
    {
        if(target == null)
            return;

        // With attackRateTime 1.5, swings start 1.5 seconds apart for as long as the state stays
        // Attack.
        _attackRateTime -= Time.deltaTime;
        if(_attackRateTime <= 0f)
        {
            _attackRateTime = attackRateTime;
            StartCoroutine(MeleeAttack());
            anim.CrossFade(monsterAnimations.attack);
        }
        else
        {
            // Facing updates pause while the attack clip is playing.
            if(anim.IsPlaying(monsterAnimations.attack))
                return;

            Vector3 direction = target.position - myTransform.position;
            // Only the horizontal direction is used, and Slerp by 3 × deltaTime eases toward it
            // instead of snapping.
            direction.y = 0;
            Quaternion rot = Quaternion.LookRotation(direction);
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rot, 3f * Time.deltaTime);
        }
    }

    private IEnumerator MeleeAttack ()
    {
        // Damage lands attackAnimOffset seconds after the swing starts, and only if the state is
        // still Attack and the target still exists.
        yield return new WaitForSeconds(attackAnimOffset);

        if(monsterState == MonsterState.Attack && target != null) {
            // The OnDamage RPC runs on the master client only, carrying the damage as a float and
            // this monster's transform.
            target.gameObject.GetPhotonView().RPC("OnDamage", PhotonTargets.MasterClient, (float)monsterData.damage, myTransform);
        }

        // The attack sound plays even when the swing dealt no damage.
        monsterSoundFX.audio.PlayOneShot(monsterSoundFX.attack, Singleton<DataManager>.Instance.gameOption.volumeSFX);
    }

    protected override void Death ()
    {
        // Setting isDeath ends both AI loops after their current pass; the agent is stopped and
        // disabled so the body no longer moves.
        isDeath = true;
        agent.Stop();
        agent.enabled = false;

        StartCoroutine(DestroyObject());
    }

    private IEnumerator DestroyObject ()
    {
        GetComponent<DropItemList>().Drop();

        // Child BoxColliders are disabled so the body stops taking part in collisions and raycasts
        // while it waits five seconds before PhotonNetwork.Destroy.
        BoxCollider[] colliders = transform.GetComponentsInChildren<BoxCollider>();
        foreach(var col in colliders) {
            col.enabled = false;
        }

        yield return new WaitForSeconds(5f);
     
        PhotonNetwork.Destroy(gameObject);
    }

    [PunRPC]
    public void TakeDamage (float damage, bool head, float critical_damagepercent, int sender, string objName)
    {
        // Ignoring hits after death keeps kill and experience counts from being added twice.
        if(monsterState == MonsterState.Death) return;

        if(head)
            damage *= critical_damagepercent - Singleton<DataManager>.Instance.CaculateCriticalDamageResistancePercent();

        // Being hit puts the monster into Chase on the next state check, whatever the distance.
        alreadyFind = true;

        monsterData.health -= damage;
        StartCoroutine(hitInteraction.TurnOn());
        hitDisplayText.ShowDamage(damage);

        if(monsterData.health <= 0f)
        {
            // Clamping keeps health from going negative, and setting Death lets UpdateAI run
            // Death() in a later frame.
            monsterData.health = 0f;
            monsterState       = MonsterState.Death;
            
            Singleton<GameManager>.Instance.playDataRecord.kill++;
            // Kill count and experience go to the GameManager record on the client running this
            // method.
            Singleton<GameManager>.Instance.playDataRecord.exp += monsterData.exp;
            if(head) {
                Singleton<GameManager>.Instance.ShowEffectFX("HeadShot");
                Singleton<GameManager>.Instance.playDataRecord.actionHeadShotCnt++;
                anim.CrossFade(monsterAnimations.headshot);
            }
            else {
                Singleton<GameManager>.Instance.ShowEffectFX("Kill");
                anim.CrossFade(monsterAnimations.death);
            }
       
            monsterSoundFX.audio.PlayOneShot(monsterSoundFX.death, Singleton<DataManager>.Instance.gameOption.volumeSFX);

        }
    }
}
