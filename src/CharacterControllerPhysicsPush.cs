/*
 * Pushes non-kinematic rigidbodies that the character controller walks into, setting their
 * horizontal velocity to the move direction times pushPower, and skips hits where the move points
 * mostly downward.
 */
using UnityEngine;

public class CharacterControllerPhysicsPush : MonoBehaviour {

	public float pushPower = 2.0F;
	
	void OnControllerColliderHit(ControllerColliderHit hit) {
			
		Rigidbody body = hit.collider.attachedRigidbody;
		if (body == null || body.isKinematic)
			return;

	    if (hit.moveDirection.y < -0.3F)
	        return;	
		
		Vector3 pushDir = new Vector3 (hit.moveDirection.x, 0, hit.moveDirection.z);
		
		body.velocity = pushDir * pushPower;
	}
}
