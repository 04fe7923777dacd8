using UnityEngine;

/// <summary>
/// Gives T one live instance: the one in the scene, else one created on a kept object.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour {

	static T instance;

	public static T Instance {
		get {
			// A destroyed instance compares equal to null, so a new one is looked up.
			if (instance != null) {
				return instance;
			}
			instance = FindObjectOfType<T> ();
			if (instance == null) {
				GameObject go = new GameObject (typeof(T).Name);
				instance = go.AddComponent<T> ();
				DontDestroyOnLoad (go);
			}
			return instance;
		}
	}
}
