/*
 * Moves the object to a fixed warning-disc height and, while enabled, shows and hides its renderer
 * every BlinkTime seconds.
 */
using UnityEngine;
using System.Collections;

public class BlinkScript : MonoBehaviour 
{

    public float BlinkTime;
    public static float WarningDiscHeight = -0.1f;
    void Start()
    {
        transform.position = new Vector3(transform.position.x, WarningDiscHeight, transform.position.z);
    }

    void Update()
    {

    }

    void OnEnable()
    { 
        StartCoroutine("StartBlinking");
    }

    void OnDisable()
    {
 
    }

    IEnumerator StartBlinking()
    {
        while (true)
        {
            // Each wait flips visibility once, so a full on-off cycle takes twice BlinkTime.
            yield return new WaitForSeconds(BlinkTime);
                this.GetComponent<Renderer>().enabled = !this.GetComponent<Renderer>().enabled;
        }
    }
}
