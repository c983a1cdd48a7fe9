/*
 * Runs the AI of a networked melee monster. Start sets it up, plays the spawn animation and, after
 * spawnTime seconds, starts two loops. CheckMonsterState picks monsterState every updateTime
 * seconds from the distance to the nearest target. UpdateAI calls the handler for that state every
 * frame. The handlers share the countdowns _patrolStayTime and _attackRateTime and the patrolling
 * and alreadyFind flags. TakeDamage arrives by RPC and sets Death; the Death handler then sets
 * isDeath, which ends both loops, and the object is destroyed over the network five seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Dog : Monster
{
	private Transform myTransform;
	private Transform target;

	private bool isDeath = false;
	public float spawnTime = 1f;
	public float updateTime = 0.2f;

	private float _patrolStayTime;
	private float _attackRateTime;

	private Vector3[] patrolPosition;

	public NavMeshAgent agent;
	public Animation anim;
	public HitInteraction hitInteraction;
	public HitDisplayText hitDisplayText;

	public float patrolStayTime;
	public float patrolMovementSpeed;

	public float chaseRange;
	public float chaseMovementSpeed;

	public float attackRange;
	public float attackRateTime;
	public float attackDelayTime;
	public float attackAnimOffset;
	
	private bool patrolling;
	private int patrolIdx;
	private List<Transform> targets = new List<Transform>();
	private float monsterSpeedPow = 1f;

	private IEnumerator Start()
	{
		Initialize();
		Spawn();
		
		yield return new WaitForSeconds(spawnTime);

		StartCoroutine ("CheckMonsterState", updateTime);
		StartCoroutine ("UpdateAI");
	}

	private IEnumerator CheckMonsterState(float t)
	{
		while (!isDeath)
		{
			yield return new WaitForSeconds(t);
			
			// Skipping here keeps the Death state set by TakeDamage from being replaced by the
			// distance rules below.
			if (monsterState == MonsterState.Death)
			{
				continue;
			}

			// refresh 끊어진 타겟을 살려낸다
			if (target == null) {
				SetTargets(GameManager.Instance.targets);
				target = targets[0];
			}

			// SetTargets stores the caller's list reference, so this sort reorders that shared
			// list in place, nearest first.
			targets.Sort(delegate(Transform x, Transform y) {
				 return Vector3.Distance(x.position, myTransform.position).CompareTo(Vector3.Distance(y.position, myTransform.position));
			});
			target = targets[0];
			var dist = Vector3.Distance(target.position, myTransform.position);


			// With attackRange 2 and chaseRange 10, a distance of 1.5 gives Attack and 6 gives
			// Chase. A distance of 15 gives Chase only once alreadyFind is set; otherwise it gives
			// Patrol while a patrol walk is underway, or Idle.
			if (dist <= attackRange)
			{
				monsterState = MonsterState.Attack;
			}
			else
			{
				if( dist <= chaseRange || alreadyFind == true )
					monsterState = MonsterState.Chase;
				else
				{
					if( patrolling == true )
						monsterState = MonsterState.Patrol;
					else
						monsterState = MonsterState.Idle;
				}
			}
		}
	}

	private IEnumerator UpdateAI()
	{
		while (!isDeath)
		{
			switch (monsterState)
			{
			case MonsterState.Idle: Idle(); break;
			case MonsterState.Patrol: Patrol(); break;
			case MonsterState.Chase: Chase(); break;
			case MonsterState.Attack: Attack(); break;
			case MonsterState.Death: Death(); break;
			}

			yield return null;
		}
	}
	
	public override void SetTargets(List<Transform> targets)
	{
		this.targets = targets;
	}

	protected override void Initialize()
	{
		myTransform = transform;
		_patrolStayTime = patrolStayTime;
		_attackRateTime = attackRateTime;
		
		float patrolScale = 3f;
		// The four patrol points lie 3 units forward, back, left and right of the position at
		// spawn time.
		patrolPosition = new Vector3[4];
		patrolPosition[0] = transform.position + Vector3.forward * patrolScale;
		patrolPosition[1] = transform.position + Vector3.back * patrolScale;
		patrolPosition[2] = transform.position + Vector3.left * patrolScale;
		patrolPosition[3] = transform.position + Vector3.right * patrolScale;

		// The speed factor is drawn from 1 to 1.715. At 1.5, a chaseMovementSpeed of 4 becomes 6
		// and the run animation plays 1.5 times as fast.
		monsterSpeedPow = UnityEngine.Random.Range(1.0f, 1.715f);

		anim[monsterAnimations.run].speed = monsterSpeedPow;
		chaseMovementSpeed *= monsterSpeedPow;
		
		anim[monsterAnimations.attack].layer = 1;
		agent.speed = patrolMovementSpeed;
	}
	
	protected override void Spawn()
	{
		anim.Play(monsterAnimations.spawn);
	}
	
	protected override void Idle()
	{
		// At zero, a random index from 0 to 3 is picked and patrolling is set, so the next state
		// check switches to Patrol.
		_patrolStayTime -= Time.deltaTime;
		
		if (_patrolStayTime <= 0)
		{
			patrolIdx = UnityEngine.Random.Range(0, patrolPosition.Length);
			patrolling = true;			
		}
		else
		{
			anim.CrossFade(monsterAnimations.idle);
		}
	}
	

	protected override void Patrol()
	{
		agent.speed = patrolMovementSpeed;
		agent.SetDestination(patrolPosition[patrolIdx]);
		anim.CrossFade(monsterAnimations.walk);
		
		float dist = Vector3.Distance(patrolPosition[patrolIdx], myTransform.position);
		// Arriving within the stopping distance plus 0.1 restarts the wait and clears patrolling,
		// so the next state check returns to Idle.
		if (dist <= agent.stoppingDistance + 0.1f)
		{
			_patrolStayTime = patrolStayTime;
			patrolling = false;
		}
	}

	
	protected override void Chase()
	{
		if (target == null)
			return;
		
		agent.speed = chaseMovementSpeed;
		agent.SetDestination(target.position);
		anim.CrossFade(monsterAnimations.run);


		alreadyFind = true;
		// Resetting the timer on every chase frame makes the first blow after reaching attack
		// range wait attackDelayTime.
		_attackRateTime = attackDelayTime;
	}
	
	protected override void Attack()
	{
		if (target == null)
			return;
		
		_attackRateTime -= Time.deltaTime;
		
		if (_attackRateTime <= 0)
		{
			_attackRateTime = attackRateTime;

			StartCoroutine("MeleeAttack");
			anim.CrossFade(monsterAnimations.attack);
		}
		else
		{
			// Between blows the monster turns toward the target on the flat plane, but not while
			// the attack animation plays.
			if (anim.IsPlaying(monsterAnimations.attack))
				return;
			
			var dir = target.position - myTransform.position;
			dir.y = 0;
			var targetRotation = Quaternion.LookRotation(dir);
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, 3f * Time.deltaTime);

		}
	}
	
	private IEnumerator MeleeAttack()
	{
		// Damage is sent to the master client only if the monster is still attacking a live
		// target; the sound plays either way.
		yield return new WaitForSeconds(attackAnimOffset);

		if (monsterState == MonsterState.Attack && target != null)
		{
			target.gameObject.GetPhotonView().RPC("OnDamage", PhotonTargets.MasterClient, (float)monsterData.damage, myTransform);
		}

		monsterSoundFX.audio.PlayOneShot(monsterSoundFX.attack, DataManager.Instance.gameOption.volumeSFX);
	}
	
	protected override void Death()
	{
		isDeath = true;

		agent.Stop();
		agent.enabled = false;

		StartCoroutine ("DestroyObject");
	}

	private IEnumerator DestroyObject()
	{
		GetComponent<DropItemList>().Drop();

		BoxCollider[] colliders = transform.GetComponentsInChildren<BoxCollider>();
		for (int i = 0; i<colliders.Length; i++)
		{
			colliders[i].enabled = false;
		}

		yield return new WaitForSeconds(5);
		PhotonNetwork.Destroy (gameObject);
	}
	
	[PunRPC]
	public void TakeDamage (float damage, bool head, float critical_damagepercent, int sender, string objName)
	{	
		if (monsterState == MonsterState.Death)
		{
			return;
		}

		if (head)
		{
			// For example, 10 damage with a critical percent of 2.0 and a resistance of 0.5
			// becomes 15.
			damage *= (critical_damagepercent - DataManager.Instance.CaculateCriticalDamageResistancePercent());
		}

		// Any hit sets alreadyFind, so the monster keeps chasing beyond chaseRange.
		alreadyFind = true;

		monsterData.health -= damage;
		StartCoroutine(hitInteraction.TurnOn());
		hitDisplayText.ShowDamage (damage);
		
		if (monsterData.health <= 0)
		{
			monsterData.health = (byte)0;
			monsterState = MonsterState.Death;

			GameManager.Instance.playDataRecord.kill++;
			GameManager.Instance.playDataRecord.exp += (int)monsterData.exp;
			
			if (head)
			{
				GameManager.Instance.ShowEffectFX("HeadShot");
                GameManager.Instance.playDataRecord.actionHeadShotCnt++;
				anim.CrossFade (monsterAnimations.headshot);
			}
			else
			{
				GameManager.Instance.ShowEffectFX("Kill");
				anim.CrossFade (monsterAnimations.death);
			}
		
			monsterSoundFX.audio.PlayOneShot(monsterSoundFX.death, DataManager.Instance.gameOption.volumeSFX);
			
		}
	}
}
