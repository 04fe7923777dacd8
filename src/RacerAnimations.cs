using UnityEngine;

/// <summary>
/// Plays the celebrate trigger 11 seconds after Start.
/// </summary>
public class RacerAnimations : MonoBehaviour
{
    public Animator anim;

	// Use this for initialization
	void Start ()
	{
        
        Invoke("Celebrate", 11f);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	public void Celebrate()
	{
		anim.SetTrigger("celebrate");
	}
}
