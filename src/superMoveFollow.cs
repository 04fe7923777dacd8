using UnityEngine;

/// <summary>
/// Tutorial enemy that walks up to the player once startFollow is set, and is counted in
/// Constants.superMoveEnemyCount when it gets there.
/// </summary>
public class superMoveFollow : MonoBehaviour {

	public bool startFollow;
	public float speed = 1.5f;
	public float reachDistance = 1f;

	bool reached;

	void Update () {
		if (!startFollow || reached)
			return;
		GameObject player = GameObject.FindGameObjectWithTag (Constants.TANK3D_TAG_PLAYER);
		if (player == null)
			return;

		Vector3 target = player.transform.position;
		NavMeshAgent agent = GetComponent<NavMeshAgent> ();
		bool useAgent = agent != null && agent.enabled;

		if (Vector3.Distance (transform.position, target) <= reachDistance) {
			reached = true;
			Constants.superMoveEnemyCount++;
			if (useAgent)
				agent.destination = transform.position;
			return;
		}

		// An enabled agent walks him there; otherwise he is moved directly.
		if (useAgent) {
			agent.speed = speed;
			agent.destination = target;
		} else {
			transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
		}
	}
}
