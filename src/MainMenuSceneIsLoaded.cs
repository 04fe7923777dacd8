using UnityEngine;

/// <summary>
/// Marker component with no behaviour.
/// </summary>
public class MainMenuSceneIsLoaded : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
