using UnityEngine;

/// <summary>
/// Enemy brain: alert and chase state, and the magic-wand freeze. While isNeedToChase the
/// enemy's NavMeshAgent heads for the player.
/// </summary>
public class AIController : MonoBehaviour {

	public bool isAlert;
	public bool isNeedToChase;
	public bool is_prisoner;
	public bool is_tutorial;
	public Animator Anim;
	public GameObject lineofsight;
	public float chaseSpeed = 3.5f;
	public float freezeTime = 10f;
	public bool isFrozen;

	int freezeCount;
	bool agentWasEnabled;

	void Awake () {
		if (Anim == null)
			Anim = GetComponent<Animator> ();
	}

	void Update () {
		if (!isNeedToChase || isFrozen)
			return;
		NavMeshAgent agent = GetComponent<NavMeshAgent> ();
		GameObject player = GameObject.FindGameObjectWithTag (Constants.TANK3D_TAG_PLAYER);
		if (agent != null && agent.enabled && player != null) {
			agent.speed = chaseSpeed;
			agent.destination = player.transform.position;
		}
	}

	/// <summary>
	/// Stops the agent and the animator for freezeTime seconds; a freeze during a freeze
	/// lasts until the last one ends. Invoke, so it ends even while this script is disabled.
	/// </summary>
	public void freeze () {
		if (!isFrozen) {
			isFrozen = true;
			NavMeshAgent agent = GetComponent<NavMeshAgent> ();
			agentWasEnabled = agent != null && agent.enabled;
			if (agent != null)
				agent.enabled = false;
			if (Anim != null)
				Anim.speed = 0;
		}
		freezeCount++;
		Invoke ("Unfreeze", freezeTime);
	}

	void Unfreeze () {
		freezeCount--;
		if (freezeCount > 0 || !isFrozen)
			return;
		isFrozen = false;
		// A dead enemy stays still.
		HealthController hc = GetComponent<HealthController> ();
		if (hc != null && hc.isDead)
			return;
		NavMeshAgent agent = GetComponent<NavMeshAgent> ();
		if (agent != null && agentWasEnabled)
			agent.enabled = true;
		if (Anim != null)
			Anim.speed = 1;
	}
}
