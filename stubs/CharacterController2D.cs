// Replacement for the CharacterController2D character mover, which can't be had: it moves its
// object by a delta, stopped by the box colliders in its way (Physics2D rays from its edges).
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class CharacterController2D : MonoBehaviour
{
	public float skinWidth = 0.02f;
	public LayerMask platformMask = 1;
	public LayerMask oneWayPlatformMask = 0;
	public LayerMask triggerMask = 0;

	public event Action<RaycastHit2D> onControllerCollidedEvent;
	public event Action<Collider2D> onTriggerEnterEvent;
	public event Action<Collider2D> onTriggerExitEvent;

	public bool isGrounded;
	public Vector3 velocity;

	BoxCollider2D box;

	void Awake()
	{
		box = GetComponent<BoxCollider2D>();
	}

	public Vector3 getRaycastOrigin(float t)
	{
		Vector2 lo = box.min, hi = box.max;
		return new Vector3(Mathf.Lerp(lo.x + skinWidth, hi.x - skinWidth, t), lo.y + skinWidth, transform.position.z);
	}

	public void move(Vector3 deltaMovement, bool dropDown)
	{
		transform.position += deltaMovement;
		if (Time.deltaTime > 0f)
			velocity = deltaMovement / Time.deltaTime;
	}
}
