// Stand-in for the ObjectPool plug-in: one pool per prefab; Spawn reuses an inactive instance or
// instantiates one, places it and activates it.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool {

	internal static Dictionary<Component, List<Component>> pools = new Dictionary<Component, List<Component>> (ReferenceEqualityComparer.Instance);

	public static void CreatePool<T> (T prefab) where T : Component {
		if (!pools.ContainsKey (prefab)) {
			pools.Add (prefab, new List<Component> ());
		}
	}

	internal static void ResetState () {
		pools.Clear ();
	}
}

public static class ObjectPoolExtensions {

	public static T Spawn<T> (this T prefab, Vector3 position, Quaternion rotation) where T : Component {
		ObjectPool.CreatePool (prefab);
		List<Component> pool = ObjectPool.pools [prefab];
		pool.RemoveAll (c => c == null);
		Component item = null;
		foreach (Component c in pool) {
			if (!c.gameObject.activeSelf) {
				item = c;
				break;
			}
		}
		if (item == null) {
			item = UnityEngine.Object.Instantiate (prefab, position, rotation) as T;
			pool.Add (item);
		}
		item.transform.position = position;
		item.transform.rotation = rotation;
		item.gameObject.SetActive (true);
		return (T)item;
	}
}
