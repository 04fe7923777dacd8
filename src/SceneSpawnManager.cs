/*
 * A component whose only member is the SceneNames enum.
 */
using UnityEngine;

public class SceneSpawnManager : MonoBehaviour {

	public enum SceneNames { EvilTeacherEscape, ToyEscape }
}
