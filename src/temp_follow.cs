using UnityEngine;

public class temp_follow : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
        // Moves the parent so this child keeps its world position, which cancels the parent's
        // offset each frame.
        this.transform.parent.position = this.transform.position - this.transform.localPosition;
    }
}
