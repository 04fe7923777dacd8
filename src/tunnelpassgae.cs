/*
 * Moves the player through a tunnel when they enter this trigger. It starts a fade and its sound,
 * shifts the player's parent by end_position_offset while the NavMeshAgent is off, and 0.3 s later
 * restores the player's saved local position and turns the agent back on.
 */
using UnityEngine;
using System.Collections;

public class tunnelpassgae : MonoBehaviour {

	public Vector3 end_position_offset;
	public GameObject fadeIn;
	AudioSource fadeInSound;
	Vector3 playerLocalPosition;
	// Use this for initialization
	void Start () {
		fadeInSound = GameObject.FindGameObjectWithTag("FadeSound").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == Constants.TANK3D_TAG_PLAYER ) {
			// The player's local position is saved before the parent moves, and EnableNavMesh puts
			// it back.
			playerLocalPosition = other.gameObject.transform.localPosition;
			fadeIn.SetActive (true);
            other.gameObject.GetComponent<NavMeshAgent>().enabled = false;
            fadeInSound.Play();
            // The two chained Invokes hide the fade object 1 + 10 = 11 seconds after entry.
            Invoke("DelayResetFade", 1f);
			other.gameObject.transform.parent.transform.position += end_position_offset;
			StartCoroutine (EnableNavMesh (other));
		}
	}

	IEnumerator EnableNavMesh(Collider player)
	{
		yield return  new WaitForSeconds(0.3f);
		player.gameObject.transform.localPosition = playerLocalPosition;

        player.gameObject.GetComponent<NavMeshAgent>().enabled = true;
	}
    void DelayResetFade()
    {
        Invoke("ResetFade", 10.0f);
    }

    

    void ResetFade()
    {
        fadeIn.SetActive(false);
    }
}
