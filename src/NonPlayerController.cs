/*
 * Moves an NPC along the waypoint list of the scene's TestDrawGizmo. Each frame it runs toward the
 * next waypoint while the player is within activeDistance, and otherwise it halts and idles. When
 * it reaches the last waypoint the game ends with mission success, and when OnDamage drops its
 * health to zero the game ends with failure.
 */
using UnityEngine;

public class NonPlayerController : MonoBehaviour {
	
	public NavMeshAgent agent;
	public Animation anim;

	public HealthBar healthBar;

	public float activeDistance;

	public float health;
	private float maxHealth;

	private TestDrawGizmo test;

	//목적지로 가는 dest에 넣는 변수
	private int curIdx, nextIdx;
	private int endIdx;

	private bool isDeath;

	void Start () {
		
		Debug.Log("NonPlayerController - Start");

		maxHealth = health;

		healthBar.UpdateHealthBar(1f);

		InitPath();

	}

	void Update () {

		if(isDeath)    return;
		
		if(CanMove())  Move();
		else           Stop();
	
		CheckPath();
	}
	
	void LateUpdate () {
	}

	//사전준비
	void InitPath(){
		Debug.Log("InitPath");
		test = GameObject.FindObjectOfType<TestDrawGizmo>();
		
		// curIdx starts at -1 so it cannot equal nextIdx (0) before the first waypoint is reached.
		curIdx = -1;
		nextIdx = 0;
		endIdx = test.path.Count - 1;
	}

	//이동여부 체크
	bool CanMove() {
		if(Vector3.Distance(Singleton<GameManager>.Instance.player.transform.position, transform.position) <= activeDistance)
			return true;
		return false;
	}

	void Move(){
		agent.ResetPath();
		agent.Resume();
		agent.SetDestination(test.path[nextIdx].position);
		anim.Play("Run");
	}

	void Stop(){
		agent.Stop();
		anim.Play("Idle");
	}
	
	//목표지로 체크
	void CheckPath(){
		// Being within 0.5 units counts as arrival. With 3 waypoints (endIdx 2), arriving at 1
		// makes nextIdx 2. Arriving at 2 sets curIdx to 2 and nextIdx is clamped back to 2, so
		// they match and the mission ends.
		if(Vector3.Distance(test.path[nextIdx].position, transform.position) <= 0.5f) {
			curIdx = nextIdx;
			++nextIdx;
			if(nextIdx >= endIdx) nextIdx = endIdx;

			//현재 목적지와 도착지 비교
			if(curIdx == nextIdx) {
				this.enabled = false;
				Singleton<GameManager>.Instance.missionSuccess = true;
				Singleton<GameManager>.Instance.state = State.Over;
			}
		}
	}

	[PunRPC]
	public void OnDamage(float damage, Transform from){
		if(isDeath) return;

		health -= damage;
		if(health <= 0) {
			isDeath = true;
			health = 0;
			agent.Stop();

			Singleton<GameManager>.Instance.missionSuccess = false;
			Singleton<GameManager>.Instance.state = State.Over;
		}
		// Health is clamped to 0 above, so rate stays in 0..1 for both bars.
		float rate = health / maxHealth;
		healthBar.UpdateHealthBar(rate);
		Singleton<GameManager>.Instance.panelMissionType.missionType3_HealthBar.value = rate;
	}

	
	//작동하는 범위 시각화
	void OnDrawGizmos () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, activeDistance);
	}
}
