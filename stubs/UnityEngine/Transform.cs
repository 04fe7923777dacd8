// Stand-in for the Unity engine (Transform): world and local pose kept consistent through the
// hierarchy. Scale is always one.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
			set { localPos = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Setting the parent keeps the world pose, as in Unity.
		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }

		public void SetParent (Transform p) { SetParent (p, true); }

		public void SetParent (Transform p, bool worldPositionStays)
		{
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			AttachTo (p);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			if (wasActive && !gameObject.activeInHierarchy) gameObject.Deactivate ();
			else if (!wasActive && gameObject.activeInHierarchy) gameObject.Activate ();
		}

		internal void AttachTo (Transform p)
		{
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = p;
			if (p != null) p.children.Add (this);
		}

		public void Translate (Vector3 translation) { position += rotation * translation; }
		public void Rotate (Vector3 eulers) { localRot = localRot * Quaternion.Euler (eulers); }
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position); }
		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		// Unity 5's deprecated lookup of a direct child by name; null when there is none.
		public Transform FindChild (string name)
		{
			// Only the names of direct children are compared, so a path such as "a/b" finds
			// nothing here. Unity's lookup follows such paths.
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}
	}
}
