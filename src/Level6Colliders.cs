/*
 * Swaps which mesh objects are shown as this object enters tagged triggers. An OffMesh trigger
 * hides mesh and shows OnMesh, and an OnMesh trigger shows mesh again while leaving OnMesh active.
 */
using UnityEngine;

public class Level6Colliders : MonoBehaviour
{
    public GameObject mesh;
    public GameObject OnMesh;
    public GameObject OffMesh;

	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter(Collider collision)
    {
        if(collision.gameObject.tag.Equals("OffMesh"))
        {
            mesh.SetActive(false);
            OnMesh.SetActive(true);
        }

        if (collision.gameObject.tag.Equals("OnMesh"))
        {
            mesh.SetActive(true);
        }
    }
}
