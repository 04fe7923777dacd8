using UnityEngine;

/// <summary>
/// Plays the ready and throw sounds, such as from animation events.
/// </summary>
public class SlingShotSFX : MonoBehaviour {
    public AudioSource slingShotReady;
    public AudioSource slingShotThrow;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PlaySlingShotReady()
    {
        slingShotReady.Play();
    }

    public void PlaySlingShotThrow()
    {
        slingShotThrow.Play();
    }
}
